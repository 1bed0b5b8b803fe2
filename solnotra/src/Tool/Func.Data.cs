/*
 * Data holders for server replies, chat messages and local state. Most fields default to empty
 * strings, so absent JSON keys still leave usable values. Several classes have copy constructors
 * that copy field by field; MyConcerdEnterPriseInfo also copies its module list item by item
 * through ModuleResult's copy constructor, while images stay shared. SendNewMessage builds itself
 * from a message JObject and then takes module and robot fields from the JSON in standby1.
 * GroupCardInfo turns parallel comma lists into dictionaries keyed by member id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _ChatPanel.ResourceTool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solnotra
{
    /// <summary>
    /// 服务器应答中的数据类；字段名即应答 JSON 的键名
    /// </summary>
    public static partial class Func
    {
        /// <summary>
        /// The explicit values 0 to 2 let these be compared with numeric type codes kept as text; 1
        /// is also the code that Service.UpdateOnAckMessage treats as a group.
        /// </summary>
        public enum MessageType
        {
            个人 = 0,
            群组 = 1,
            机器人 = 2
        }

        public enum QueryContentType
        {
            SendMessage,
            SendRobotMessage,
            ReceiveMessage
        }

        /// <summary>
        /// 当前选中的企业及其模块
        /// </summary>
        public class CloudSearch
        {
            public string pubActId = "";
            public string pubActName = "";
            public string FirstShortCode = "";
            /// <summary>
            /// Starts as an empty list, never null.
            /// </summary>
            public List<ModuleResult> Module = new List<ModuleResult>();
            /// <summary>
            /// -1 查询中，2 已取得模块
            /// </summary>
            public int ModuleStatus = -1;
            public bool EnableYuanChengTioshi = false;
            public bool EnableGuanliyuan = false;
            public bool FullAmount = true;
            /// <summary>
            /// Null until a cache is assigned, so readers must check it first.
            /// </summary>
            public Dictionary<string, string> ChatCache = null;
        }

        /// <summary>
        /// 企业模块；ModuleResult(0) 为“更多”，ModuleResult(1) 为“远程”
        /// </summary>
        public partial class ModuleResult
        {
            public string id = "";
            public string name = "";
            public string text = "";
            public string url = "";
            public string image = "";
            public string imageurl = "";
            public string order_id = "";
            public string type = "";
            public string isMenu = "";
            public int classfiy = 0;
            /// <summary>
            /// 模块图标：image 地址处的图，没有时为默认模块图标
            /// </summary>
            [JsonIgnore]
            public Image Headimage = Properties.Resources.mo_reng_mo_kuai_icon;

            public ModuleResult()
            {
            }

            /// <summary>
            /// Any value other than 0 builds the remote entry; for example, ModuleResult(5) also
            /// gives 远程 with id "-2".
            /// </summary>
            public ModuleResult(int special)
            {
                if (special == 0)
                {
                    text = "更多";
                    name = text;
                    id = "-1";
                }
                else
                {
                    text = "远程";
                    name = text;
                    id = "-2";
                }
            }

            public ModuleResult(string text1, string id1, Image image1, bool showdefault, string url1, string classfiy1)
            {
                text = text1;
                name = text1;
                id = id1;
                Headimage = image1;
                // The image name comes from the id, so id "12" gives "12.jpg"; with showdefault it
                // stays empty.
                image = showdefault ? "" : id1 + ".jpg";
                url = url1;
                // TryParse leaves classfiy at 0 when the text is not an integer, for example "" or
                // "a".
                int.TryParse(classfiy1, out classfiy);
            }

            public ModuleResult(ModuleResult m)
            {
                id = m.id;
                name = m.name;
                text = m.text;
                url = m.url;
                image = m.image;
                imageurl = m.imageurl;
                order_id = m.order_id;
                type = m.type;
                isMenu = m.isMenu;
                classfiy = m.classfiy;
                // The icon is shared with the source rather than cloned.
                Headimage = m.Headimage;
                // Copies any further state defined in another part of ModuleResult; if no part
                // implements this partial method, the call has no effect.
                CopyClickType(m);
            }

            partial void CopyClickType(ModuleResult m);
        }

        /// <summary>
        /// 关注的企业
        /// </summary>
        public class MyConcerdEnterPriseInfo
        {
            public string pubActId = "";
            public string pubActName = "";
            public string logo = "";
            public string addr = "";
            public string intro = "";
            public string is_Attent = "";
            public string telephone = "";
            public string verified = "";
            public string website = "";
            public string FirstShortCode = "";
            public bool EnableYuanCheng = false;
            /// <summary>
            /// Uses the same -1 start value as CloudSearch.ModuleStatus.
            /// </summary>
            public int ModuleStatus = -1;
            /// <summary>
            /// Modules are left out of JSON in both directions, so a deserialized instance has an
            /// empty list and serialized data never carries modules.
            /// </summary>
            [JsonIgnore]
            public List<ModuleResult> Module = new List<ModuleResult>();

            public MyConcerdEnterPriseInfo()
            {
            }

            public MyConcerdEnterPriseInfo(string pubActId1, string pubActName1)
            {
                pubActId = pubActId1;
                pubActName = pubActName1;
            }

            public MyConcerdEnterPriseInfo(MyConcerdEnterPriseInfo m)
            {
                pubActId = m.pubActId;
                pubActName = m.pubActName;
                logo = m.logo;
                addr = m.addr;
                intro = m.intro;
                is_Attent = m.is_Attent;
                telephone = m.telephone;
                verified = m.verified;
                website = m.website;
                FirstShortCode = m.FirstShortCode;
                EnableYuanCheng = m.EnableYuanCheng;
                ModuleStatus = m.ModuleStatus;
                // Each module is copied, so changing the new list or its items leaves the source
                // untouched, apart from the shared Headimage. A null list stays null.
                Module = m.Module == null ? null : m.Module.Select(item => new ModuleResult(item)).ToList();
            }
        }

        /// <summary>
        /// 企业名片
        /// </summary>
        public class EnterpriseCard
        {
            public string pubActId = "";
            public string pubActName = "";
            public string addr = "";
            public string detailedAddr = "";
            public string intro = "";
            public string tel = "";
            public string c_tel = "";
            public string telephone = "";
            public string verified = "";
            public string web = "";
            public string website = "";
            public string avatar = "";
            public string logo = "";
            public int state = 0;
            [JsonIgnore]
            public Image img = null;

            public EnterpriseCard()
            {
            }

            /// <summary>
            /// Only the fields the two classes share are copied; detailedAddr, tel, c_tel, web,
            /// avatar, state and img keep their defaults.
            /// </summary>
            public EnterpriseCard(MyConcerdEnterPriseInfo e)
            {
                pubActId = e.pubActId;
                pubActName = e.pubActName;
                addr = e.addr;
                intro = e.intro;
                telephone = e.telephone;
                verified = e.verified;
                website = e.website;
                logo = e.logo;
            }
        }

        /// <summary>
        /// 附近的或按条件搜到的企业
        /// </summary>
        public class NearByCloudSearch
        {
            public string pubActId = "";
            public string pubActName = "";
            public string avatar = "";
            public string addr = "";
            public string intro = "";
            public string isAttent = "";
            public string telephone = "";
            public string verified = "";
        }

        /// <summary>
        /// 好友
        /// </summary>
        public class MyFriendInfo
        {
            public string memId = "";
            public string NickName = "";
            public string note = "";
            public string phone = "";
            public string addr = "";
            public string email = "";
            public string sex = "";
            public string avatar = "";
            public string msgid = "";
            public string showppid = "";
            public string showppname = "";
            /// <summary>
            /// Defaults to true, so a deserialized entry without this key counts as a friend.
            /// </summary>
            public bool IsFriend = true;
            public bool ShowPhone = false;
            public bool ShowPPID = false;
            public bool HaveSend = false;
            public bool Special = false;

            public MyFriendInfo()
            {
            }

            /// <summary>
            /// avatar, showppid, showppname and ShowPPID are not among the arguments and keep their
            /// defaults.
            /// </summary>
            public MyFriendInfo(string addr1, string email1, string memid1, string name1, string phone1, string sex1, bool IsFriend1, bool ShowPhone1, bool HaveSend1, string msgid1, string note1, string special1)
            {
                addr = addr1;
                email = email1;
                memId = memid1;
                NickName = name1;
                phone = phone1;
                sex = sex1;
                IsFriend = IsFriend1;
                ShowPhone = ShowPhone1;
                HaveSend = HaveSend1;
                msgid = msgid1;
                note = note1;
                // Only the exact text "1" sets Special; "true", "" or null give false.
                Special = special1 == "1";
            }

            public MyFriendInfo(MyFriendInfo f)
            {
                memId = f.memId;
                NickName = f.NickName;
                note = f.note;
                phone = f.phone;
                addr = f.addr;
                email = f.email;
                sex = f.sex;
                avatar = f.avatar;
                msgid = f.msgid;
                showppid = f.showppid;
                showppname = f.showppname;
                IsFriend = f.IsFriend;
                ShowPhone = f.ShowPhone;
                ShowPPID = f.ShowPPID;
                HaveSend = f.HaveSend;
                Special = f.Special;
            }
        }

        /// <summary>
        /// 特别关注
        /// </summary>
        public class SpecialConcerd
        {
            public string memId = "";
            public string name = "";
            public string note = "";
            public string phone = "";
            public string companyid = "";

            public SpecialConcerd()
            {
            }

            public SpecialConcerd(SpecialConcerd s)
            {
                memId = s.memId;
                name = s.name;
                note = s.note;
                phone = s.phone;
                companyid = s.companyid;
            }
        }

        /// <summary>
        /// 群
        /// </summary>
        public class GroupInfo
        {
            /// <summary>
            /// Empty defaults; the two-argument constructor below sets only the id and name.
            /// </summary>
            public string groupId = "";
            public string groupName = "";
            public string avatar = "";
            /// <summary>
            /// "0" 多人聊天，"1" 部门群
            /// </summary>
            public string type = "0";

            public GroupInfo()
            {
            }

            public GroupInfo(string groupId1, string groupName1)
            {
                groupId = groupId1;
                groupName = groupName1;
            }
        }

        /// <summary>
        /// 群成员；gnote 为群昵称，note 为备注
        /// </summary>
        public class MemberList
        {
            public string memId = "";
            public string name = "";
            public string note = "";
            public string gnote = "";
            public string avatar = "";
            public string isCreateMem = "";

            public MemberList()
            {
            }

            public MemberList(string memId1, string name1, string note1, string gnote1)
            {
                memId = memId1;
                name = name1;
                note = note1;
                gnote = gnote1;
            }
        }

        /// <summary>
        /// 群名片；Groupmemeber、note、gnote 以成员号为键
        /// </summary>
        public class GroupCardInfo
        {
            public string groupid = "";
            public string groupname = "";
            public string ManagerMemid = "";
            public string ManagerName = "";
            public string MyNickName = "";
            public string companyname = "";
            public Image GroupImage = null;
            /// <summary>
            /// The three dictionaries are always filled with the same keys by the constructor
            /// below.
            /// </summary>
            public Dictionary<string, string> Groupmemeber = new Dictionary<string, string>();
            public Dictionary<string, string> note = new Dictionary<string, string>();
            public Dictionary<string, string> gnote = new Dictionary<string, string>();
            public bool Department = false;
            public bool Notdisturb = false;
            public bool OnlyManage = false;
            public bool YanZheng = false;
            public bool newview = false;

            public GroupCardInfo()
            {
            }

            /// <summary>
            /// 成员号、名称、备注、群昵称为按位置对应的逗号列表
            /// </summary>
            public GroupCardInfo(string groupid1, string managermemid, string managername, string memberids, string membernames, string groupname1, string mynickname, bool department, bool notdisturb, Image groupimage, string membernotes, string membergnotes)
            {
                groupid = groupid1;
                ManagerMemid = managermemid;
                ManagerName = managername;
                groupname = groupname1;
                MyNickName = mynickname;
                Department = department;
                Notdisturb = notdisturb;
                GroupImage = groupimage;
                // A null list counts as empty. Splitting "" gives one empty element, which the id
                // check below skips.
                string[] ids = (memberids ?? "").Split(',');
                string[] names = (membernames ?? "").Split(',');
                string[] notes = (membernotes ?? "").Split(',');
                string[] gnotes = (membergnotes ?? "").Split(',');
                // With ids "a,b,a" and names "N1,N2", a maps to N1 and b to N2; the second "a" is
                // skipped, so the first entry wins. Positions past the end of a shorter list get
                // "".
                for (int i = 0; i < ids.Length; i++)
                {
                    if (string.IsNullOrEmpty(ids[i]) || Groupmemeber.ContainsKey(ids[i]))
                    {
                        continue;
                    }
                    // All three Add calls use the same key, which stays valid because duplicates
                    // and empty ids were skipped above.
                    Groupmemeber.Add(ids[i], i < names.Length ? names[i] : "");
                    note.Add(ids[i], i < notes.Length ? notes[i] : "");
                    gnote.Add(ids[i], i < gnotes.Length ? gnotes[i] : "");
                }
            }
        }

        public class GroupChatSet
        {
            public string gid = "";
            public string gname = "";
            public string type = "";
            public string history = "";
            public string notdisturb = "";
            public string onlyadmin = "";
            public string top = "";
            public string verify = "";
        }

        /// <summary>
        /// 单聊设置，"1" 为开
        /// </summary>
        public class SingleChatSet
        {
            public string notdisturb = "";
            public string top = "";
            public string showphone = "";
            public string showppid = "";
        }

        public class GroupNoticeDate
        {
            public string notice = "";
            public string notice_sname = "";
            public string notice_time = "";
        }

        /// <summary>
        /// 机器人菜单
        /// </summary>
        public class MenuInfo
        {
            public string id = "";
            public string name = "";
            public string question = "";
            public string questions = "";
        }

        public class FirstMenuInCloud
        {
            public string name = "";
            public string id = "";

            public FirstMenuInCloud()
            {
            }

            public FirstMenuInCloud(string name1, string id1)
            {
                name = name1;
                id = id1;
            }
        }

        /// <summary>
        /// 登录者所在的企业
        /// </summary>
        public class PersonInAllCompany
        {
            public string ppId = "";
            public string companyName = "";

            public PersonInAllCompany()
            {
            }

            public PersonInAllCompany(string ppId1, string companyName1)
            {
                ppId = ppId1;
                companyName = companyName1;
            }
        }

        /// <summary>
        /// 某人在某企业中的资料
        /// </summary>
        public class PersonInOneCompany
        {
            public string companyid = "";
            public string name = "";
            public string deptName = "";
            public List<string> tdeptName = new List<string>();
            public string jobLevel = "";
            public string phone = "";
            public string tel = "";
            public string website = "";
            public string detailedAddr = "";
            public string verified = "";
            public string isConcern = "";
        }

        /// <summary>
        /// 企业的部门
        /// </summary>
        public class CompanyStructureInfo
        {
            public string id = "";
            public string deptName = "";
            public string parentId = "";
            public string managerId = "";
            public string managerName = "";
            public string deptIdPath = "";
            public string memberCount = "";
            public string isParentId = "";

            public CompanyStructureInfo()
            {
            }

            /// <summary>
            /// isParentId does not exist on SubCompanyStructure, so it stays "".
            /// </summary>
            public CompanyStructureInfo(SubCompanyStructure s)
            {
                id = s.id;
                deptName = s.deptName;
                parentId = s.parentId;
                managerId = s.managerId;
                managerName = s.managerName;
                deptIdPath = s.deptIdPath;
                memberCount = s.memberCount;
            }
        }

        /// <summary>
        /// 通讯录中的部门及已取到的成员；GetMemberFinished 为 2 时成员已取完
        /// </summary>
        public class SubCompanyStructure
        {
            public string id = "";
            public string deptName = "";
            public string parentId = "";
            public string managerId = "";
            public string managerName = "";
            public string deptIdPath = "";
            public string memberCount = "";
            public int GetMemberFinished = 0;
            public bool GetSubdepartment = false;
            /// <summary>
            /// Paging starts at 0, and the member list starts empty for each new instance.
            /// </summary>
            public int Page = 0;
            public List<PersonInDepartment> MemberList = new List<PersonInDepartment>();

            /// <summary>
            /// Copies only the department fields; the member-loading state starts fresh.
            /// </summary>
            public SubCompanyStructure(CompanyStructureInfo c)
            {
                id = c.id;
                deptName = c.deptName;
                parentId = c.parentId;
                managerId = c.managerId;
                managerName = c.managerName;
                deptIdPath = c.deptIdPath;
                memberCount = c.memberCount;
            }

            /// <summary>
            /// memberCount is not among the arguments and stays "".
            /// </summary>
            public SubCompanyStructure(string id1, string parentId1, string managerId1, string managerName1, string getmemberfinished, string getsubdepartment, string deptName1, string deptIdPath1)
            {
                id = id1;
                parentId = parentId1;
                managerId = managerId1;
                managerName = managerName1;
                // Text that is not a number leaves GetMemberFinished at 0, meaning no members have
                // been loaded yet.
                int.TryParse(getmemberfinished, out GetMemberFinished);
                // Accepts "1" or "True" (the form bool.ToString gives); anything else, including
                // "true" in lower case, gives false.
                GetSubdepartment = getsubdepartment == "1" || getsubdepartment == "True";
                deptName = deptName1;
                deptIdPath = deptIdPath1;
            }
        }

        /// <summary>
        /// 部门成员；called 为称呼（真实姓名）
        /// </summary>
        public class PersonInDepartment
        {
            public string memId = "";
            public string name = "";
            public string called = "";
            public string phone = "";
            public string image = "";
            public string deptId = "";
            [JsonIgnore]
            public Image img = null;

            public PersonInDepartment()
            {
            }

            public PersonInDepartment(string memId1, string name1, string phone1, string called1)
            {
                memId = memId1;
                name = name1;
                phone = phone1;
                called = called1;
            }

            public PersonInDepartment(PersonInDepartment p)
            {
                memId = p.memId;
                name = p.name;
                called = p.called;
                phone = p.phone;
                image = p.image;
                deptId = p.deptId;
                // The image is shared with the source rather than copied.
                img = p.img;
            }
        }

        public class PersonConcerdCompany
        {
            public string memId = "";
            public string name = "";
            public string phone = "";
        }

        /// <summary>
        /// 文件的上传下载任务
        /// </summary>
        public class OssFileTask
        {
            public string memid = "";
            public string msgid = "";
            public string messagetype = "";
            public RecordFileInfo fileinfo = null;
            public TransferState FileTransferState;
            public long lastsize = 0;
            public List<long> Listpartsize = new List<long>();
            public int TransferedIndex = 0;
            public int SplitPartsize = 0;
            public double percent = 0;
            public bool replace = false;
            public bool stop = false;

            /// <summary>
            /// The transfer progress fields start at zero, false or an empty list.
            /// </summary>
            public OssFileTask(string memid1, string msgid1, TransferState state, string messagetype1, RecordFileInfo fileinfo1)
            {
                memid = memid1;
                msgid = msgid1;
                FileTransferState = state;
                messagetype = messagetype1;
                fileinfo = fileinfo1;
            }
        }

        /// <summary>
        /// 远程协助请求
        /// </summary>
        public class RemoteRequestPara
        {
            public string memid = "";
            public string type = "";

            public RemoteRequestPara(string memId1, string type1)
            {
                memid = memId1;
                type = type1;
            }
        }

        /// <summary>
        /// 收到的或发出的消息（推送的 params.msgs）
        /// </summary>
        public class SendNewMessage
        {
            public string msgId = "";
            public int msgType = 0;
            public string sender = "";
            public string recver = "";
            public string name = "";
            public string note = "";
            public string gnote = "";
            public string avatar = "";
            public string content = "";
            public string groupId = "";
            public string groupName = "";
            public string groupAvatar = "";
            public string robotname = "";
            public string mokuaiid = "";
            public string mokuainame = "";
            public string standby1 = "";
            public string Standby1Type = "";
            public string ndisturb = "";
            public string commonlyid = "";
            public string commonlyname = "";
            public string commonlycontent = "";
            public string contmsg = "";

            public SendNewMessage()
            {
            }

            /// <summary>
            /// The commonly* fields and contmsg are not read here and stay "".
            /// </summary>
            public SendNewMessage(JObject o, byte[] data)
            {
                msgId = JsonValue(o, "msgId");
                // msgType stays 0 when the value is not an integer.
                int.TryParse(JsonValue(o, "msgType"), out msgType);
                sender = JsonValue(o, "sender");
                recver = JsonValue(o, "recver");
                name = JsonValue(o, "name");
                note = JsonValue(o, "note");
                gnote = JsonValue(o, "gnote");
                avatar = JsonValue(o, "avatar");
                content = JsonValue(o, "content");
                groupId = JsonValue(o, "groupId");
                groupName = JsonValue(o, "groupName");
                groupAvatar = JsonValue(o, "groupAvatar");
                robotname = JsonValue(o, "robotname");
                mokuaiid = JsonValue(o, "mokuaiid");
                mokuainame = JsonValue(o, "mokuainame");
                standby1 = JsonValue(o, "standby1");
                // The JSON key is "standby1Type" with a lower-case s.
                Standby1Type = JsonValue(o, "standby1Type");
                ndisturb = JsonValue(o, "ndisturb");
                // standby1 为 JSON 文本，其中 mId/mName/robotName 为发来消息的模块和机器人
                try
                {
                    // If standby1 is empty or not a JSON object, Parse throws and the top-level
                    // values are kept. If it parses, the three fields are replaced by its values,
                    // even when the top level already set them.
                    JObject standby = JObject.Parse(standby1);
                    mokuaiid = JsonValue(standby, "mId");
                    mokuainame = JsonValue(standby, "mName");
                    robotname = JsonValue(standby, "robotName");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 阿里云 OSS 的连接参数（占位的密钥）
        /// </summary>
        public class OssClientInfo
        {
            public string endpoint = "oss-cn-hangzhou.aliyuncs.com";
            public string accessKeyId = "YOUR_ACCESS_KEY_ID";
            public string accessKeySecret = "YOUR_ACCESS_KEY_SECRET";
            public string bucketName = "veldabexchat";
        }
    }
}
