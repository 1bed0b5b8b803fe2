/*
 * Holds the client's process-wide state as public static fields: server addresses, local folders,
 * database table names and the logged-in person, all mutable and shared by every caller. Server
 * replies pass through JsonList, which accepts only state "0", unwraps params with JsonParams and
 * converts the array it finds; the Init* and MyFriend methods only fix the element type. Image
 * helpers read avatars from imgpath and then imagetemppath and download missing ones into
 * imagetemppath, so those folder fields must be set before the helpers run. Registry helpers look
 * up installed programs and runtimes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Windows.Forms;
using _ChatPanel.ResourceTool;
using Microsoft.Win32;
using Newtonsoft.Json;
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
        /// <summary>
        /// Defaults to the internet address set. Changing Local alone does not reassign the URL
        /// fields below, which are plain copies taken at type initialization.
        /// </summary>
        public static bool Local = false;
        public static string ServiceUrl = InternetUrlList.ServiceUrl;
        public static string Chat = InternetUrlList.Chat;
        public static string Search = InternetUrlList.Search;
        public static string AddUrl = InternetUrlList.AddUrl;
        public static string OpenUrl = InternetUrlList.OpenUrl;
        public static string WebsocketUrl = InternetUrlList.WebsocketUrl;
        public static string DowindUrl = "http://download.example/download/win7updatefile.zip";
        public static string DowloadVersion = "http://www.vendor.example/download/NewSOLNOTRAVersion.xml";
        /// <summary>
        /// LoginUrl, QiYeLoginUrl and RemoteServerIP start as copies of AddUrl and ServiceUrl and
        /// can be reassigned independently of them.
        /// </summary>
        public static string LoginUrl = InternetUrlList.AddUrl;
        public static string QiYeLoginUrl = InternetUrlList.AddUrl;
        public static string RemoteServerIP = InternetUrlList.ServiceUrl;
        public static int RemoteServerPort = 9900;
        #endregion

        #region 本地路径
        public static string SOLNOTRAExePath = Application.StartupPath;
        public static string VersionPath = Path.Combine(Application.StartupPath, "NewSOLNOTRAVersion.xml");
        /// <summary>
        /// Empty until assigned. Path.Combine with an empty folder yields the bare file name, which
        /// then resolves against the current working directory.
        /// </summary>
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
        /// <summary>
        /// GetIfLogin reads SettingTablename through databasecfg.
        /// </summary>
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
        /// <summary>
        /// CopyPersonInfo and UpdateMyInfo change this object field by field and never replace it.
        /// </summary>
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
        /// <summary>
        /// 1024 * 1024 = 1,048,576 bytes.
        /// </summary>
        public static int partSize = 1024 * 1024;
        public static object LockOssTask = new object();
        public static object Locksendinfo = new object();
        public static List<string> SendMessageInfo = new List<string>();
        public static List<OssFileTask> ListOssFileTask = new List<OssFileTask>();
        public static List<JToken> ListVPNServer = null;
        public static CloudSearch Mylistitem = null;
        public static OssClientInfo OssClientPara = new OssClientInfo();
        #endregion

        #region 登录者
        /// <summary>
        /// 登录应答中的资料存为当前登录者；密码是发送登录请求时记下的，不在此覆盖
        /// </summary>
        public static void CopyPersonInfo(DataType.PersonInfo p)
        {
            // Values are assigned into the existing PersonInfo object instead of replacing it, so
            // any code holding a reference to Func.PersonInfo sees the new values.
            PersonInfo.state = p.state;
            PersonInfo.info = p.info;
            PersonInfo.memId = p.memId;
            PersonInfo.token = p.token;
            PersonInfo.phone = p.phone;
            PersonInfo.name = p.name;
            PersonInfo.img = p.img;
            PersonInfo.ppId = p.ppId;
        }

        /// <summary>
        /// 按本人的成员资料更新姓名和头像
        /// </summary>
        public static void UpdateMyInfo(DataType.MemberInfo m)
        {
            // A null or empty name or avatar leaves the stored value unchanged, so a partial
            // update never blanks the profile.
            if (!string.IsNullOrEmpty(m.name))
            {
                PersonInfo.name = m.name;
            }
            if (!string.IsNullOrEmpty(m.avatar))
            {
                PersonInfo.img = m.avatar;
            }
        }

        /// <summary>
        /// 中国大陆手机号：11 位，以 1 开头
        /// </summary>
        public static bool JudgePhoneNum(string phone)
        {
            // A null phone is treated as empty and fails. For example, 13812345678 matches, while
            // 12812345678 fails because the second digit must be 3 to 9.
            return Regex.IsMatch(phone ?? "", @"^1[3-9]\d{9}$");
        }
        #endregion

        /// <summary>
        /// 推送的新消息 {state, info, params: {msgs: {...}}} 读入 messageInfo
        /// </summary>
        public static void OnMessageHandle(string message, ref SendNewMessage messageInfo, byte[] data)
        {
            // A parse error or a msgs value that is not an object throws out of here unhandled.
            // The new SendNewMessage replaces the caller's instance through ref.
            messageInfo = new SendNewMessage((JObject)JsonParams(JObject.Parse(message))["msgs"], data);
        }

        #region 编号
        public static string GuidTo16String()
        {
            // Format "N" gives 32 hex digits without hyphens; this keeps the first 16, so
            // collisions are likelier than with the 32-character form.
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        public static string GuidTo32String()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Returns the same form as GuidTo32String.
        /// </summary>
        public static string newGUID()
        {
            return Guid.NewGuid().ToString("N");
        }
        #endregion

        #region 图片与文件
        /// <summary>
        /// 读入图片后即关闭文件，图片不占用该文件；读不出时返回 null
        /// </summary>
        public static Image ReadImageFile(string path)
        {
            try
            {
                // Reading all bytes first closes the file at once. The MemoryStream is left open
                // because GDI+ needs the source stream for the image's whole lifetime.
                byte[] data = File.ReadAllBytes(path);
                return Image.FromStream(new MemoryStream(data));
            }
            catch
            {
                // A missing file, a locked file or data that is not an image all yield null.
                return null;
            }
        }

        /// <summary>
        /// 本地保存的头像“&lt;id&gt;.jpg”，先找 imgpath 再找 imagetemppath。found 为 true 表示取到了保存的头像，否则返回 defaultimage
        /// </summary>
        public static Image GetUserImage(string id, Image defaultimage, ref bool found)
        {
            found = false;
            // For example, id 42 looks for 42.jpg.
            string filename = id + ".jpg";
            // imgpath wins over imagetemppath. A file that exists but cannot be decoded is
            // skipped, and the next folder is tried.
            foreach (string folder in new string[] { imgpath, imagetemppath })
            {
                string path = Path.Combine(folder, filename);
                if (File.Exists(path))
                {
                    Image image = ReadImageFile(path);
                    if (image != null)
                    {
                        found = true;
                        return image;
                    }
                }
            }
            return defaultimage;
        }

        /// <summary>
        /// 把 url 处的头像存为 imagetemppath 下的“&lt;id&gt;.jpg”；replace 为 false 时已有的不再下载
        /// </summary>
        public static void GetUserImage(string id, string url, bool replace)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(url))
            {
                return;
            }
            // Saves only under imagetemppath, which the lookup overload checks after imgpath.
            string path = Path.Combine(imagetemppath, id + ".jpg");
            // With replace false, an existing file stops the download even if it cannot be
            // decoded.
            if (!replace && File.Exists(path))
            {
                return;
            }
            // Downloads synchronously on the calling thread.
            Image image = UriConverToImage(url);
            if (image != null)
            {
                try
                {
                    // Save failures, such as a missing folder or a locked file, are ignored.
                    image.Save(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// GET 下载图片；失败返回 null
        /// </summary>
        public static Image UriConverToImage(string url)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // Any network error, or data that is not an image, ends in the catch and
                    // yields null.
                    return Image.FromStream(new MemoryStream(wc.DownloadData(url)));
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// POST JSON 取图片；失败返回 null
        /// </summary>
        public static Image UriConverToImage(string url, string postData)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // postData is sent as the UTF-8 body, and the response bytes are decoded as an
                    // image.
                    return Image.FromStream(new MemoryStream(wc.UploadData(url, "POST", Encoding.UTF8.GetBytes(postData))));
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 按扩展名判断文件类型；文件夹为 wjj，压缩包为 zer，不认识的为 wz
        /// </summary>
        public static FileType JudgeFileType(string path)
        {
            // Checked before the extension, so a folder named backup.zip is wjj, not zer.
            if (Directory.Exists(path))
            {
                return FileType.wjj;
            }
            // ToLower makes .JPG and .jpg equal. A name without an extension gives "" and falls
            // through to wz.
            switch (Path.GetExtension(path).ToLower())
            {
                case ".jpg": case ".jpeg": case ".png": case ".bmp": case ".gif":
                    return FileType.pic;
                case ".mp4": case ".avi": case ".wmv": case ".mov": case ".mkv": case ".flv": case ".rmvb":
                    return FileType.video;
                case ".mp3": case ".wav": case ".amr": case ".wma":
                    return FileType.Audio;
                case ".txt":
                    return FileType.text;
                case ".doc": case ".docx":
                    return FileType.word;
                case ".xls": case ".xlsx":
                    return FileType.excel;
                case ".ppt": case ".pptx":
                    return FileType.ppt;
                case ".pdf":
                    return FileType.pdf;
                case ".zip": case ".rar": case ".7z":
                    return FileType.zer;
                default:
                    return FileType.wz;
            }
        }
        #endregion

        #region 本机软件
        /// <summary>
        /// 注册表 App Paths 中登记的浏览器路径；没有登记时为空
        /// </summary>
        public static string CheckChrome(string name)
        {
            // For example, name chrome looks for the key ending in App Paths\chrome.exe; the key's
            // unnamed default value holds the path.
            string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + name + ".exe";
            // The machine-wide hive is tried before the per-user one, and the first key with a
            // default value wins.
            foreach (RegistryKey root in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using (RegistryKey k = root.OpenSubKey(key))
                {
                    // OpenSubKey returns null for a missing key, and the null-conditional operator
                    // skips it.
                    object v = k?.GetValue("");
                    if (v != null)
                    {
                        return v.ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// VCRestributeVersion 中任一运行库的卸载项在注册表中存在即为已安装
        /// </summary>
        public static bool InstallVCRunTime()
        {
            // Each value is used as an uninstall subkey name. An empty dictionary always gives
            // false.
            foreach (string code in VCRestributeVersion.Values)
            {
                // Both the native view and the 32-bit Wow6432Node view are checked, so a runtime
                // of either bitness counts.
                foreach (string uninstall in new string[] { @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" })
                {
                    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(uninstall + code))
                    {
                        if (k != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region 服务器应答的解析
        public static List<ModuleResult> InitModuleResult(string result, string pubActId = "", bool all = false)
        {
            List<ModuleResult> list = JsonList<ModuleResult>(result);
            // Each module's image URL is fetched synchronously, one after another. A failed
            // download keeps the Headimage already set.
            foreach (ModuleResult module in list.Where(item => !string.IsNullOrEmpty(item.image)))
            {
                module.Headimage = UriConverToImage(module.image) ?? module.Headimage;
            }
            return list;
        }

        public static List<MyConcerdEnterPriseInfo> MyConcerd(string result, ref int count)
        {
            List<MyConcerdEnterPriseInfo> list = JsonList<MyConcerdEnterPriseInfo>(result);
            // count is 0 when the response fails to parse or state is not "0".
            count = list.Count;
            return list;
        }

        public static List<MyConcerdEnterPriseInfo> InitByNameCloudSearch(string result)
        {
            return JsonList<MyConcerdEnterPriseInfo>(result);
        }

        public static List<NearByCloudSearch> InitNearByCloudSearch(string result)
        {
            return JsonList<NearByCloudSearch>(result);
        }

        public static List<EnterpriseCard> InitEnterpriseCard(string result)
        {
            return JsonList<EnterpriseCard>(result);
        }

        /// <summary>
        /// 好友列表：每个好友是一份成员资料（同 getMemberByKey），按成员资料建好友的方式建成 MyFriendInfo
        /// </summary>
        public static List<MyFriendInfo> MyFriend(string result)
        {
            List<MyFriendInfo> list = new List<MyFriendInfo>();
            // Items are read as raw JTokens and turned back into text, so that MemberInfo parses
            // each one itself.
            foreach (JToken item in JsonList<JToken>(result))
            {
                DataType.MemberInfo m = new DataType.MemberInfo(item.ToString());
                // isFriend counts as true for any value other than "0", while s must be exactly
                // "1". The ninth and tenth arguments are fixed to false and an empty string.
                MyFriendInfo friend = new MyFriendInfo(m.addr, m.email, m.memId, m.name, m.phone, m.sex, m.isFriend != "0", m.s == "1", false, "", m.note, m.sp);
                // avatar is not among the constructor arguments, so it is set afterwards.
                friend.avatar = m.avatar;
                list.Add(friend);
            }
            return list;
        }

        /// <summary>
        /// Gives the same result as MyFriend.
        /// </summary>
        public static List<MyFriendInfo> InitListMyFriend(string result)
        {
            return MyFriend(result);
        }

        /// <summary>
        /// This method and InitListSpecialConcerdResult parse identically; so do InitGroupResult
        /// and InitListGroupResult below.
        /// </summary>
        public static List<SpecialConcerd> InitSpecialConcerdResult(string result)
        {
            return JsonList<SpecialConcerd>(result);
        }

        public static List<SpecialConcerd> InitListSpecialConcerdResult(string result)
        {
            return JsonList<SpecialConcerd>(result);
        }

        public static List<GroupInfo> InitGroupResult(string result)
        {
            return JsonList<GroupInfo>(result);
        }

        public static List<GroupInfo> InitListGroupResult(string result)
        {
            return JsonList<GroupInfo>(result);
        }

        public static List<MemberList> InitGroupMember(string result)
        {
            return JsonList<MemberList>(result);
        }

        public static List<GroupNoticeDate> InitGroupNotice(string result)
        {
            return JsonList<GroupNoticeDate>(result);
        }

        public static List<GroupChatSet> InitGroupChatSet(string result)
        {
            return JsonList<GroupChatSet>(result);
        }

        public static List<SingleChatSet> InitChatSet(string result)
        {
            return JsonList<SingleChatSet>(result);
        }

        public static List<MenuInfo> InitMenu(string result)
        {
            return JsonList<MenuInfo>(result);
        }

        public static List<FirstMenuInCloud> InitFirstMenuInCloud(string result)
        {
            return JsonList<FirstMenuInCloud>(result);
        }

        public static List<PersonInAllCompany> InitPersonInAllCompany(string result)
        {
            return JsonList<PersonInAllCompany>(result);
        }

        public static List<PersonInOneCompany> InitPersonInOneCompany(string result)
        {
            return JsonList<PersonInOneCompany>(result);
        }

        public static List<CompanyStructureInfo> InitCompanyStructure(string result)
        {
            return JsonList<CompanyStructureInfo>(result);
        }

        public static List<PersonInDepartment> InitDepartmentPersonInfo(string result)
        {
            return JsonList<PersonInDepartment>(result);
        }

        /// <summary>
        /// Keeps each server entry as a raw JToken instead of a typed class.
        /// </summary>
        public static List<JToken> InitVPNServer(string result)
        {
            return JsonList<JToken>(result);
        }
        #endregion

        #region JSON 应答
        /// <summary>
        /// 应答外层为 {state, info, params}；params 可能是对象，也可能是 JSON 文本。没有 params 时取外层本身
        /// </summary>
        public static JToken JsonParams(JToken o)
        {
            // A JSON null params counts as absent, so the outer object is returned.
            JToken p = o["params"];
            if (p == null || p.Type == JTokenType.Null)
            {
                return o;
            }
            if (p.Type == JTokenType.String)
            {
                // A string params is parsed again, so "[1,2]" becomes an array. Text that is not
                // JSON throws to the caller.
                return JToken.Parse(p.ToString());
            }
            return p;
        }

        /// <summary>
        /// 列表应答 {state, info, params: {resultList: [...]}}（分页的为 params.pageInfo.list），只有 state 为 "0" 时才有内容。
        /// 元素的键即数据类的字段名；读不出的字段保持默认值
        /// </summary>
        public static List<T> JsonList<T>(string content)
        {
            List<T> list = new List<T>();
            try
            {
                JObject jObject = JObject.Parse(content);
                // A missing state throws and lands in the catch, which returns an empty list. A
                // numeric 0 also passes, because its text is "0".
                if (jObject["state"].ToString() == "0")
                {
                    JToken p = JsonParams(jObject);
                    // An array params is used directly; otherwise resultList is tried, then
                    // pageInfo.list. Anything that is not an array yields an empty list.
                    JToken items = p is JArray ? p : (p["resultList"] ?? p["pageInfo"]?["list"]);
                    if (items is JArray)
                    {
                        JsonSerializerSettings settings = new JsonSerializerSettings();
                        // Marking each error as handled makes a bad field keep its default value
                        // instead of aborting the item.
                        settings.Error = (sender, e) => e.ErrorContext.Handled = true;
                        JsonSerializer serializer = JsonSerializer.Create(settings);
                        foreach (JToken item in items)
                        {
                            // If an exception still escapes, the items added so far are kept and
                            // returned.
                            list.Add(item.ToObject<T>(serializer));
                        }
                    }
                }
            }
            catch
            {
            }
            return list;
        }

        public static string JsonValue(JToken o, string key)
        {
            // A null token o or a missing key gives "" instead of throwing.
            JToken v = o?[key];
            if (v == null || v.Type == JTokenType.Null)
            {
                return "";
            }
            // String values come back without quotes; objects and arrays come back as formatted
            // JSON text.
            return v.ToString();
        }
        #endregion
    }
}
