namespace solnotra
{
    public static partial class Func
    {
        public class CloudSearch { }
        public class CompanyStructureInfo { }
        public class EnterpriseCard { }
        public class FirstMenuInCloud { }
        public class GroupCardInfo { }
        public class GroupChatSet { }
        public class GroupInfo { }
        public class GroupNoticeDate { }
        public class MemberList { }
        public class MenuInfo { }
        public class ModuleResult { }
        public class MyConcerdEnterPriseInfo { }
        public class MyFriendInfo { }
        public class NearByCloudSearch { }
        public class OssFileTask { }
        public class PersonConcerdCompany { }
        public class PersonInAllCompany { }
        public class PersonInDepartment { }
        public class PersonInOneCompany { }
        public class RemoteRequestPara { }
        public class SendNewMessage { }
        public class SingleChatSet { }
        public class SpecialConcerd { }
        public class SubCompanyStructure { }
        public class SubPersonInDepartment { }
        public enum MessageType { 个人 = 0, 群组 = 1, 机器人 = 2 }
        public enum QueryContentType { SendMessage, SendRobotMessage, ReceiveMessage }
    }
}
