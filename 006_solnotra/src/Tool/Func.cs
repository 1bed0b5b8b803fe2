using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using solnotra.Tool;

namespace solnotra
{
    /// <summary>
    /// 全局状态：登录者、服务器地址、本地路径与表名，以及服务器返回数据的解析
    /// </summary>
    public static partial class Func
    {
        #region 服务器地址（登录界面按 Local 选择 InternetUrlList 或 LanUrlList）
        public static bool Local = false;
        public static string ServiceUrl = InternetUrlList.ServiceUrl;
        public static string Chat = InternetUrlList.Chat;
        public static string Search = InternetUrlList.Search;
        public static string AddUrl = InternetUrlList.AddUrl;
        public static string OpenUrl = InternetUrlList.OpenUrl;
        public static string WebsocketUrl = InternetUrlList.WebsocketUrl;
        public static string DowindUrl = "http://download.example/download/win7updatefile.zip";
        public static string DowloadVersion = "http://www.vendor.example/download/NewSOLNOTRAVersion.xml";
        public static string LoginUrl = InternetUrlList.AddUrl;
        public static string QiYeLoginUrl = InternetUrlList.AddUrl;
        public static string RemoteServerIP = InternetUrlList.ServiceUrl;
        public static int RemoteServerPort = 9900;
        #endregion

        #region 本地路径
        public static string SOLNOTRAExePath = Application.StartupPath;
        public static string VersionPath = Path.Combine(Application.StartupPath, "NewSOLNOTRAVersion.xml");
        public static string SetUppath = "";
        public static string ChromeExePath = "";
        public static string VLCMediaPlayerPath = "";
        public static string OpenMapPath = "";
        public static string imgpath = "";
        public static string imagetemppath = "";
        public static string ChatPersonImagePath = "";
        public static string ChatRobotImagePath = "";
        public static string VoicePath = "";
        public static string FileRecv = "";
        public static string filetemppath = "";
        public static string Chatpath = "";
        public static string xmlpath = "";
        public static string Settingxmlpath = "";
        #endregion

        #region 表名
        public static string SettingTablename = "Setting";
        public static string VCRestribute = "VCRestribute";
        public static string robottabelname = "RobotRecord";
        public static string persontabelname = "PersonRecord";
        public static string grouptabelname = "GroupRecord";
        public static string Deletetabelname = "DeleteRecord";
        public static string Emojiabelname = "Emoji";
        public static string MyConcerdCompanyTabelName = "MyConcerdCompany";
        public static string PersonCompanyInfoTabelName = "PersonCompanyInfo";
        public static string GroupAndPersonInfoTabelName = "GroupAndPersonInfo";
        public static string GroupAndCompanyMemberInfo = "GroupAndCompanyMemberInfo";
        public static string CompanyAddressMemberInfoTabelName = "CompanyAddressMemberInfo";
        public static string UpdatedDataTabel = "UpdatedData";
        public static string LoginTableName = "LoginRecord";
        public static string FavoriteExpression = "FavoriteExpression";
        public static string LatestNews = "LatestNews";
        public static string DeleteOneRecord = "DeleteOneRecord";
        #endregion

        #region 运行状态
        public static DataType.PersonInfo PersonInfo = new DataType.PersonInfo();
        public static string LoginType = "3";
        public static string deviceToken = "";
        public static bool LogErrorWrite = true;
        public static bool DebugTest = false;
        public static bool Dingzhi = false;
        public static string ErrorInfo = "需要登录";
        public static databasetool database = null;
        public static databasetool databasecfg = null;
        public static Dictionary<string, string> VCRestributeVersion = new Dictionary<string, string>();
        public static string RemberMyChoice = "";
        public static bool StartServiceFlag = false;
        public static bool AuthFlag = false;
        public static bool CurrentNetworkStatus = true;
        public static bool BackToLogin = false;
        public static int DisconnectCout = 0;
        public static DateTime TimeStartService = DateTime.Now;
        public static WebSocketSharp.WebSocket websocket = null;
        public static bool Control = false;
        public static string RemoteID = "";
        public static int RemoteState = 0;
        public static int YuanChengInIndex = -1;
        public static bool ConnectRemoteServer = false;
        public static DateTime ShowYuanChengTime = DateTime.MinValue;
        public static int GetWeiDuPagesize = 20;
        public static long partSize = 1024 * 1024;
        public static object LockOssTask = new object();
        public static object Locksendinfo = new object();
        #endregion

        #region JSON 应答
        /// <summary>
        /// 应答外层为 {state, info, params}；params 可能是对象，也可能是 JSON 文本。没有 params 时取外层本身
        /// </summary>
        public static JToken JsonParams(JToken o)
        {
            JToken p = o["params"];
            if (p == null || p.Type == JTokenType.Null)
            {
                return o;
            }
            if (p.Type == JTokenType.String)
            {
                return JToken.Parse(p.ToString());
            }
            return p;
        }

        public static string JsonValue(JToken o, string key)
        {
            JToken v = o?[key];
            if (v == null || v.Type == JTokenType.Null)
            {
                return "";
            }
            return v.ToString();
        }
        #endregion
    }
}
