using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using solnotra.RemoteControl;
using solnotra.RightPanel;
using solnotra.Tool;

namespace solnotra
{
    // The fields and nested types of MainForm that its other parts use and no part declares.
    public partial class MainForm : CCWin.SkinMain
    {
        #region 常量
        //服务端返回此内容表示token失效，需要重新登录
        public const string ErrorInfo = "需要登录";
        private const int pageSize = 20;
        private const int LoadingSize = 40;
        private const int MoveStep = 20;
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int HTCAPTION = 2;
        private const int SC_MOVE = 0xF010;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_CLOSE = 0xF060;
        #endregion

        #region 系统函数
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        private static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public UInt32 cbSize;
            public IntPtr hwnd;
            public UInt32 dwFlags;
            public UInt32 uCount;
            public UInt32 dwTimeout;
        }
        #endregion

        #region 枚举
        /// <summary>
        /// 右侧面板
        /// </summary>
        public enum PanelName
        {
            QuickEntry, CompanyLogo, CompanyStructure, SearchByIndustry, SearchByArea, SearchByProduct, SearchByAdvance,
            RobotChat, SwitchMyCompany, EnterpriseProfile, FriendChat, MyFriend, MyGroup, SpecialConcerd, NewFriend,
            ProductClassifySearch, NearBy, Interest, ChatSetForm, GroupNoticeSlide
        }

        /// <summary>
        /// 右侧滑动窗口
        /// </summary>
        public enum RightShowPanelName
        {
            ChatSetForm, GroupNoticeSlide, GroupDetailRight
        }

        /// <summary>
        /// 滑动窗口的显示状态
        /// </summary>
        public enum ShowUI
        {
            HaveClosed, Opening, HaveOpened, Closing, CloseFinish
        }

        public enum SearchQueryType
        {
            LoginRemotedesktopServer, IPAnalyze, GetMyConcerd, UpdateMyConcerdHeadImage, GetMyInfo, GetMyFriend, GetGroup,
            GetCommonlyModule, GetSpecialConcerd, GetCommonlyMenu, GetFirstMenuInCloud, GetVPNServer, UpdateCommonlyModule,
            UpdateHeadImage, UpdateHeadImageToken, QueryCommonlyMuduleByRobot, QueryPersonInfoAndShowCard,
            QueryCompanyInfoAndShowCard, QueryCompanyInfoAndShowCardByPPID, QueryGroupInfoAndShowCard, QueryGroupNotice,
            QueryChatSet, QueryAtGroupMember, ClickPersonHeadImage, FirstSearch, SearchCloudCompany, AddSearch
        }

        public enum QueryTcpParaType
        {
            None, GetAuthCode, QueryPersonInfo, QueryGroupInfo, UpdateFriendImage, UpdateFriendImageToken,
            UpdateGroupImageToken, SendMessage, DownVideoCover, DownLocation, DownCardImage, DownVoiceFile,
            DownShareImage, DownRobotShareImage
        }

        public enum QueryCompanyAdressBookType
        {
            GetALLCompany, GetSubDepartment, GetDepartmentMember, GetCompanyConcerd, GetCompanyExternalContact
        }

        public enum RobotPushType
        {
            OnLineMessage, Contenthare, CloudOffice, ModuleAlrm1, ModuleAlrm2
        }

        /// <summary>
        /// 历史消息：请求的会话类型（好友、群、企业机器人）和本地记录的通知类型
        /// </summary>
        public static class HistoryMessage
        {
            public enum TypeEnum
            {
                Person = 0,
                Group = 1,
                People = 2
            }

            public enum HistoryMessageType
            {
                NoticeText = 0
            }
        }

        public enum CreateComponentType
        {
            // BuildGroup 的 State
            OpenCreateGroup = 0, AddNewMemberToGroup = 1, CreateMorePeopleChat = 3, SendBusssinessCard = 4
        }
        #endregion

        #region 后台任务参数
        /// <summary>
        /// 后台查询任务（QueryThread和CallBackGroundUpdateUI）
        /// </summary>
        public class QueryPara
        {
            public string url = "";
            public int currentpage = 1;
            public string pubActId = "";
            public string pubActName = "";
            public SearchQueryType SearchType11;
            public bool FirsLoad = false;
            //失败重试次数
            public int cout = 0;
            public Func.SendNewMessage newmessage;
            public RobotPushType pushtype;

            public QueryPara()
            {
            }

            public QueryPara(string url1, int currentpage1, string pubActId1, string pubActName1, SearchQueryType type)
            {
                url = url1;
                currentpage = currentpage1;
                pubActId = pubActId1;
                pubActName = pubActName1;
                SearchType11 = type;
            }

            public QueryPara(string pubActId1, Func.SendNewMessage newmessage1, RobotPushType pushtype1, SearchQueryType type)
            {
                pubActId = pubActId1;
                newmessage = newmessage1;
                pushtype = pushtype1;
                SearchType11 = type;
            }
        }

        /// <summary>
        /// 下载与人员查询任务（ThreadTcpMessage）
        /// </summary>
        public class QueryTcpPara
        {
            public QueryTcpParaType SearchType11 = QueryTcpParaType.None;
            public string sender = "";
            public string fileurl = "";
            public string finanlsendername = "";
            public int QueryType;
            public Func.SendNewMessage SendNewMessageInfo;
            public string contentfilename = "";
            public Image Contentimg;
            public FriendChat.NewMessageType addtype;
            public int voicetime;

            public QueryTcpPara()
            {
            }

            public QueryTcpPara(string sender1, string fileurl1, string finanlsendername1, QueryTcpParaType type)
            {
                sender = sender1;
                fileurl = fileurl1;
                finanlsendername = finanlsendername1;
                SearchType11 = type;
            }

            //收到的消息中需要下载的内容
            public QueryTcpPara(QueryTcpParaType type, Func.SendNewMessage message, string fileurl1, string contentfilename1)
            {
                SearchType11 = type;
                SendNewMessageInfo = message;
                fileurl = fileurl1;
                contentfilename = contentfilename1;
                QueryType = (int)Func.QueryContentType.ReceiveMessage;
            }
        }

        /// <summary>
        /// 等待服务端回复的请求，RequestTime为请求的标识
        /// </summary>
        public class SendTcpPara
        {
            public string RequestTime = "";
            public string ShowContent = "";

            public SendTcpPara(string requesttime, string showcontent)
            {
                RequestTime = requesttime;
                ShowContent = showcontent;
            }
        }

        /// <summary>
        /// 通讯录查询任务
        /// </summary>
        public class QueryCompanyAdressBookPara
        {
            public QueryCompanyAdressBookType QueryType;
            public string departmentid = "";
            public string companyid = "";
            public int page = 1;

            public QueryCompanyAdressBookPara(QueryCompanyAdressBookType type, string departmentid1, string companyid1, int page1)
            {
                QueryType = type;
                departmentid = departmentid1;
                companyid = companyid1;
                page = page1;
            }
        }

        public delegate string QueryBackGroundHandler(QueryPara para);
        public delegate string QueryAdressBookHandler(QueryCompanyAdressBookPara para);

        /// <summary>
        /// 最后一次的选择，切换回来时恢复
        /// </summary>
        private static class LastChoice
        {
            public static string SelectedMemid = "";
            public static string SelectCommonlyCompanyID = "";
            public static string SelectCommonlyRobotID = "";
            public static bool CommonlyCompanyIDOpen = false;
            public static string SelectMyRobotID = "";
            public static string RobotChatID = "";
            public static string selectedconcerd = "";
        }
        #endregion

        #region 字段
        public static Dictionary<PanelName, Control> RightPanelForm;
        public static object chatlistboxobject = new object();
        public static object LockImageList = new object();
        private static object LockCommonly = new object();
        private static object LockCommonlyFriend = new object();
        private static object LockMyFriend = new object();
        private static object LockListSendTcpRequest = new object();

        //后台任务队列
        private Queue<QueryPara> Task = new Queue<QueryPara>();
        private Queue<QueryTcpPara> TcpTask = new Queue<QueryTcpPara>();
        private List<SendTcpPara> ListSendTcpRequest = new List<SendTcpPara>();

        //左侧当前选中的按钮及常用页的导航
        private int SelectedIndex = -1;
        private int NavigationIndex = 0;
        private int currentpage = 1;

        private XmlHelper4.DataFlag UpdateDataFlag = new XmlHelper4.DataFlag();
        private List<XmlHelper.CommonlyCompany> Commonly = new List<XmlHelper.CommonlyCompany>();
        private List<XmlHelper.CommonlyFriend> CommonlyFriend = new List<XmlHelper.CommonlyFriend>();
        private List<Func.MyConcerdEnterPriseInfo> MyConcerd = new List<Func.MyConcerdEnterPriseInfo>();
        private List<Func.MyFriendInfo> MyFriend = new List<Func.MyFriendInfo>();
        private List<Func.GroupInfo> MyGroupInfo = new List<Func.GroupInfo>();
        private List<Func.SpecialConcerd> ListConcerd = new List<Func.SpecialConcerd>();
        private List<Func.NewFriendInfo> NewFriendInfo = new List<Func.NewFriendInfo>();
        private List<Func.FirstMenuInCloud> CommonMenuMenu = new List<Func.FirstMenuInCloud>();
        private List<Func.FirstMenuInCloud> FirstMenuInCloud = new List<Func.FirstMenuInCloud>();
        private List<Func.PersonInAllCompany> AllMyCompany = new List<Func.PersonInAllCompany>();
        private List<string> companyid = new List<string>();
        private Dictionary<string, Dictionary<string, Func.SubCompanyStructure>> CompanyInfolist;
        private List<Func.PersonInDepartment> concerdlist = new List<Func.PersonInDepartment>();
        private List<Func.PersonInDepartment> ExternalContactlist = new List<Func.PersonInDepartment>();

        //未读
        private Dictionary<string, int> FriendWeiDuList = new Dictionary<string, int>();
        private List<string> NewFriendWeiDu = new List<string>();
        private Dictionary<string, Dictionary<string, int>> YeWuQuanWeiDuList = new Dictionary<string, Dictionary<string, int>>();
        //置顶
        private Dictionary<string, string> ListTop = new Dictionary<string, string>();
        //已展开的企业
        private List<string> OpenCommpany = new List<string>();

        //右键菜单对应的项
        private string CurrentMemId = "";
        private string CurrentParentID = "";
        private bool isrobot = false;

        //窗口
        private TrayIconForm form;
        private LeftNoticeForm leftnotice;
        private bool LeftNoticeFormVisible = false;
        private HistoryMessageForm history;
        private ChatSetForm ChatSetForm;
        private GroupDetailRight GroupInfo;
        private GroupNoticeSlide GroupNoticeForm;
        private FormVeil formvail;
        private BuildGroup controlQun;
        private FormLucency fomr1;
        private DownloadProgress2 DownloadProgressform;
        private DownPicForm DownPicform;
        private solnotra.Login.RemoteHeader remoteHeader;
        private solnotra.ScreenCapture.FrmCapture m_frmCapture;
        private PictureBox qingchu;
        private jiazaikuang jiazai;

        //远程控制
        private Model.RemoteManager remoteManager;
        private FormDeviceMapping formDeviceMapping = new FormDeviceMapping();
        private solnotra.RemoteControl.DeviceManage.FormVPN formVPN = new solnotra.RemoteControl.DeviceManage.FormVPN();
        private FormLogInfo formLog = new FormLogInfo();

        private Aliyun.OSS.OssClient client = new Aliyun.OSS.OssClient(Func.OssClientPara.endpoint, Func.OssClientPara.accessKeyId, Func.OssClientPara.accessKeySecret);

        //右侧滑动
        private Thread uphistory;
        private bool enabled = false;
        private Control control11;
        private AnchorStyles direction11;
        private Size destSize;
        private int left = 0;
        private int right = 0;

        private DateTime LastKeepLiveTime = DateTime.Now;
        private DateTime ReceiveLiveTime = DateTime.Now;
        private DateTime LastShowNetWork = DateTime.Now;
        private DateTime LastDoubleClick = DateTime.Now;
        private bool LastFlag = false;
        private bool isClosing = false;
        #endregion
    }
}
