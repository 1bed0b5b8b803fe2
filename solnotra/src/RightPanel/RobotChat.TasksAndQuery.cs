/*
 * Holds the request plumbing behind the robot chat panel. Query.QueryResult turns one Task into
 * one synchronous step, either an upload or an HTTP call, and returns the raw reply text. A
 * TaskType value picks which fields of the Task are read. Most server calls build a JSON body from
 * Func.PersonInfo's member id and token plus the shared static companyid and robotid, so those
 * statics must hold numeric text before menu, question or answer tasks can succeed. MenuQuestion
 * turns a comma-separated id string into a list, QueryPara holds one query's parameters and
 * progress flag, and RobotMessageSend carries the fields of one chat message to send.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;
using mibeDex;
using Newtonsoft.Json;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using SuperGridRowCollection = DevComponents.DotNetBar.SuperGrid.GridRowCollection;
using SuperGridRow = DevComponents.DotNetBar.SuperGrid.GridRow;
using SuperGridCell = DevComponents.DotNetBar.SuperGrid.GridCell;
using System.Linq.Expressions;

namespace solnotra.RightPanel
{
    /// <summary>
    /// 智能客服主面板
    /// </summary>
    public partial class RobotChat : UserControl
    {
        /// <summary>
        /// Static, so every RobotChat instance shares it. Most branches send it as ppId through
        /// Convert.ToInt32, so "" or non-numeric text throws there and the catch turns the call
        /// into "". GetMenuFirst and GetCommonlyQuestion check for empty first and return ""
        /// without a request.
        /// </summary>
        private static string companyid = "";
        /// <summary>
        /// Sent as moduleId through Convert.ToInt32 in the menu, question and answer branches. Text
        /// that does not parse as Int32, including the initial "", makes those branches throw, and
        /// the catch returns "".
        /// </summary>
        private static string robotid = "";
        static int CurrentShowPage = 0;
        private enum ShowType
        {
            ShowFenlei = 0,//显示智能小助手的“人工客服”“常见问题”两个大按钮
            ShowShuru = 1,
            ShowPaiZhao = 2,
            ShowYuYin = 3,
            ShowBiaoQing = 4
        }
        public delegate void ClickEventHandler(System.Object sender, About.ClickMoreItemEventArgs e);
        private enum MenuStatus
        {
            Init = 0,
            NoResult = 1,
            Normal = 2,
            GetFailed = 3
        }
        /// <summary>
        /// Selects the branch in Query.QueryResult. UpdateHistoryChat returns "" at once without a
        /// request, and a value with no branch also ends in "".
        /// </summary>
        private enum TaskType
        {
            GetAnswer = 0,
            UpdateHistoryChat = 1,
            GetCommonlyQuestion = 2,
            GetModule = 3,
            GetMenuFirst = 4,
            GetMenuSecond = 5,
            GetQuestionID = 6,
            GetReleatedQuestion = 7,
            UpLoadImage = 8,
            UpLoadVoice = 9,
            OpenExamApproveDetail = 10
        }
        /// <summary>
        /// One menu entry plus the question ids that belong to it.
        /// </summary>
        class MenuQuestion
        {
            public string menuname = "";
            public string questionname = "";
            public List<string> QuestionID;
            public List<string> QuestionName;
            public MenuQuestion(string menuname1, string questionname1, string Question1)
            {
                this.menuname = menuname1;
                this.questionname = questionname1;

                QuestionID = new List<string>();
                // Null, empty and the literal text "null" all leave QuestionID empty. Otherwise
                // each comma-separated piece is kept as it is, so "15,16" gives ["15","16"] and
                // "15,,16" gives three entries, the middle one empty. QuestionName is not set
                // here.
                if (!string.IsNullOrEmpty(Question1) && Question1 != "null")
                {
                    string[] Question2 = Question1.Split(',');
                    if (Question2 != null && Question2.Length > 0)
                    {
                        for (int v = 0; v < Question2.Length; v++)
                        {
                            this.QuestionID.Add(Question2[v]);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Carries the inputs of one request. Each constructor fills only the fields its task types
        /// read: question for GetAnswer and GetReleatedQuestion, MenuFirstName and Menuid for menu
        /// and question-id lookups, and url, filename, datetime and YuYinTime for uploads.
        /// </summary>
        class Task
        {
            public string MenuFirstName = "";
            public string Menuid = "";
            public string url = "";
            public string filename = "";
            public string datetime = "";
            public string YuYinTime = "";
            public string rawurl = "";
            public string urltemp = "";
            public TaskType mTaskType;
            public string question;
            public string chromepath = "";
            public int width;
            public int height;
            public string moduleurl;

            public Task(TaskType mTaskType1, string question1)
            {
                this.mTaskType = mTaskType1;
                this.question = question1;
            }
            /// <summary>
            /// Menuid becomes pid for GetMenuSecond. GetQuestionID reuses MenuFirstName as the raw
            /// id text it sends.
            /// </summary>
            public Task(TaskType mTaskType1, string MenuFirstName1, string Menuid1)
            {
                this.mTaskType = mTaskType1;
                this.MenuFirstName = MenuFirstName1;
                this.Menuid = Menuid1;
            }
            /// <summary>
            /// For uploads, url is the local source file path. For voice, filename also sets the
            /// name of the converted .amr file.
            /// </summary>
            public Task(TaskType mTaskType1, string url1, string filename1, string datetime1, string YuYinTime1)
            {
                this.mTaskType = mTaskType1;
                this.url = url1;
                this.filename = filename1;
                this.datetime = datetime1;
                this.YuYinTime = YuYinTime1;
            }
        }
        /// <summary>
        /// Parameters and status of one query. The parameterless constructor leaves SearchResult at
        /// 0, which its own comment defines as still querying.
        /// </summary>
        class QueryPara
        {
            public string url = "";
            public string para = "";
            public string pubActId = "";
            public string name = "";
            public int TaskID;
            public string fianlanswer = "";
            public int SearchResult;//0表示查询中，1表示查询完成

            public QueryPara(string url1, string para1, string pubActId1, string name1, int taskid1)
            {
                url = url1;
                para = para1;
                pubActId = pubActId1;
                name = name1;
                TaskID = taskid1;
            }
            public QueryPara()
            {
            }
        }
        /// <summary>
        /// Same signature as Query.QueryResult, so that method fits this delegate.
        /// </summary>
        private delegate string QueryHandler(Task task);
        class Query
        {
            /// <summary>
            /// Runs one request synchronously for the given task type and returns the raw server
            /// text. Upload tasks return "" on success and "Failed" otherwise. Every other path
            /// returns the response body or "". Any exception is logged and turned into "Failed"
            /// for uploads and "" otherwise, so callers see a thrown error the same way as an empty reply.
            /// </summary>
            public static string QueryResult(Task task)
            {
                try
                {
                    if (task.mTaskType == TaskType.UpLoadImage)
                    {
                        // The upload key is only the file name part of the local path, so
                        // C:\pics\a.png is uploaded as a.png.
                        string yun = System.IO.Path.GetFileName(task.url);
                        string result = Func.UploadToS3(task.url, yun);

                        // Success is only the exact text "OK"; any other reply becomes "Failed".
                        if (result == "OK")
                        {return "";}
                        else{return "Failed";}
                    }
                    else if (task.mTaskType == TaskType.UpLoadVoice)//语音
                    {
                        string originalPath = task.url;
                        // For filename "rec1.wav" the converted file is rec1.amr under
                        // Func.VoicePath. Replace changes every ".wav" in the name, and a name
                        // without ".wav" is used unchanged as the target.
                        string ConvertedAmrPath = task.filename.Replace(".wav", ".amr");
                        string localPath = System.IO.Path.Combine(Func.VoicePath, ConvertedAmrPath);
                        RobotChat.AudioFormatToAmr(originalPath, localPath);
                        // The return value of the conversion is not read. The existence of the
                        // converted file is the only test that it worked before the upload.
                        if (System.IO.File.Exists(localPath))
                        {
                            string yun = System.IO.Path.GetFileName(localPath);
                            string result = Func.UploadToS3(localPath, yun);
                            if (result == "OK")
                            {return "";}
                        }
                        return "Failed";
                    }
                    else if (task.mTaskType == TaskType.UpdateHistoryChat)
                    {
                        return "";
                    }
                    else if (task.mTaskType == TaskType.GetModule)
                    {
                        // GetModule and OpenExamApproveDetail post the same body to the same
                        // endpoint. ppId goes as the raw string here, not through Convert.ToInt32,
                        // so an empty companyid does not throw in these two branches.
                        string url = Func.Search + "/webPP/api/getAuthCode";
                        string bodyJson = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                               {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId",RobotChat.companyid },
                               {"token",Func.PersonInfo.token}
                            });
                        string temp = http.HttpPost(url, bodyJson);
                        return temp;
                    }
                    else if (task.mTaskType == TaskType.OpenExamApproveDetail)
                    {
                        string url = Func.Search + "/webPP/api/getAuthCode";
                        string bodyJson = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                               {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId",RobotChat.companyid },
                               {"token",Func.PersonInfo.token}
                            });
                        string temp = http.HttpPost(url, bodyJson);
                        return temp;
                    }
                    else if (task.mTaskType == TaskType.GetMenuFirst && !string.IsNullOrEmpty(companyid))
                    {//1，获取菜单
                        // The first level sends pid "0" and num 1. The second-level branch sends
                        // the chosen Menuid as pid and num 2 to the same endpoint.
                        string url = Func.Search + "/robot/general/tAiRobotMenu/windows/queryRobotMenuListThroughModuleIdBySql";
                        string bodyJson = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId",Convert.ToInt32(RobotChat.companyid) },//long型
                                {"token",Func.PersonInfo.token},
                                {"moduleId",Convert.ToInt32(RobotChat.robotid) },//long型
                                {"pid","0"},
                                {"num",1}//页码
                            });
                        string temp = http.HttpPost(url, bodyJson);
                        return temp;
                    }
                    else if (task.mTaskType == TaskType.GetMenuSecond)
                    {//1，获取菜单
                        string url = Func.Search + "/robot/general/tAiRobotMenu/windows/queryRobotMenuListThroughModuleIdBySql";
                        string bodyJson = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId",Convert.ToInt32(RobotChat.companyid) },//long型
                                {"token",Func.PersonInfo.token},
                                {"moduleId",Convert.ToInt32(RobotChat.robotid) },//long型
                                {"pid",task.Menuid},
                                {"num",2}//页码
                            });
                        string temp = http.HttpPost(url, bodyJson);
                        return temp;
                    }
                    else if (task.mTaskType == TaskType.GetQuestionID)
                    {//2，获取菜单下QuestionIDs
                        //  /Robot/question/listQuestionByMenuIds?questions=[15]
                        string urlpath = task.MenuFirstName;
                        // This branch uses the Func.Chat base rather than Func.Search. The id text
                        // from MenuFirstName is appended after "questions=" as it is, with no
                        // encoding, and sent through HttpGet1.
                        string FinalUrl = Func.Chat + "/Robot/question/listQuestionByMenuIds";
                        string post_data = "questions=" + urlpath;

                        string temp = http.HttpGet1(FinalUrl, post_data);
                        return temp;
                    }                   
                    else if (task.mTaskType == TaskType.GetReleatedQuestion)
                    {
                        //3，获取相关问题
                        string url = Func.Search + "/robot/general/tAiRobot/queryQuestionByBrain";
                        // GetReleatedQuestion and GetAnswer post the same body to the same
                        // endpoint. Only the task type tells the caller which use the reply is
                        // for.
                        string bodyJson = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId",Convert.ToInt32(RobotChat.companyid) },//long型
                                {"token",Func.PersonInfo.token},
                                {"moduleId",Convert.ToInt32(RobotChat.robotid) },//long型
                                {"text",task.question}
                            });
                        string temp = http.HttpPost(url, bodyJson);
                        return temp;
                    }
                    else if (task.mTaskType == TaskType.GetCommonlyQuestion && !string.IsNullOrEmpty(companyid))
                    {
                        // Checked for an empty companyid like GetMenuFirst. memId, companyid and
                        // robotid must all parse as Int32, or the catch returns "".
                        string url = Func.Search + "/robot/general/tAiQuestion/windows/queryQuestionByTopListBySql";
                        string bodyJson = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId", Convert.ToInt32(RobotChat.companyid)},
                                {"token",Func.PersonInfo.token},
                                {"moduleId",Convert.ToInt32( RobotChat.robotid) },//long型
                                {"num",10}//请求出10条
                            });
                        string temp = http.HttpPost(url, bodyJson);
                        return temp;
                    }
                    else if (task.mTaskType == TaskType.GetAnswer)
                    {
                        string url = Func.Search + "/robot/general/tAiRobot/queryQuestionByBrain";
                        string bodyDic = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                 {"memId",Convert.ToInt32(Func.PersonInfo.memId) },//long型
                                {"ppId",Convert.ToInt32(RobotChat.companyid) },//long型
                                {"token",Func.PersonInfo.token},
                                {"moduleId",Convert.ToInt32(RobotChat.robotid) },//long型
                                {"text",task.question}
                            });
                        string temp = http.HttpPost(url, bodyDic);
                        return temp;
                    }

                    // Reached when GetMenuFirst or GetCommonlyQuestion is skipped for an empty
                    // companyid, or when a TaskType value has no branch.
                    return "";

                }
                catch (Exception ex)
                {
                    // The error is logged only when Func.LogErrorWrite is on, stamped with time of
                    // day only.
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat4QueryResult:" + ex.Message);
                    }
                    // A null task throws NullReferenceException at the first type check. It lands
                    // here, fails the null test and returns "". Upload failures keep "Failed" so
                    // callers can tell them apart from an empty reply.
                    if (task != null && (task.mTaskType == TaskType.UpLoadImage || task.mTaskType == TaskType.UpLoadVoice))
                    {return "Failed";}
                    return "";
                }
            }
        }
        /// <summary>
        /// 对话消息发送参数
        /// </summary>
        public class RobotMessageSend
        {
            /// <summary>
            /// The constructor copies each field from its argument of the same position, unchanged.
            /// </summary>
            public string content;
            public int ppId;
            public string mId;
            public long msgId;
            public int isAsk;
            public string ppName;
            public string token;
            public string mName;
            /// <summary>
            /// Set from Func.LoginType when the object is created, before the constructor body
            /// runs, and no constructor argument changes it.
            /// </summary>
            public string device = Func.LoginType;
            public RobotMessageSend(string content1, int ppId1, string mId1, long msgId1, int isAsk1, string ppName1, string token1, string mName1)
            {
                this.content = content1;
                this.ppId = ppId1;
                this.mId = mId1;
                this.msgId = msgId1;
                this.isAsk = isAsk1;
                this.ppName = ppName1;
                this.token = token1;
                this.mName = mName1;
            }
        }
    }
}
