/*
 * Plain parameter holders passed between forms or sent to the server, plus an enum that chooses
 * which prompt to show. Most constructors just store what they are given. Standby1 is the one
 * class that derives data: it turns a dictionary of mentioned members into two parallel arrays.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace solnotra
{
    /// <summary>
    /// 界面之间、以及发给服务器的参数
    /// </summary>
    public static class ConstructPara
    {
        public enum TishiKuangShowType
        {
            TokenInvalid,
            ChatListEnableFocus,
            ComputerLockCancel
        }

        /// <summary>
        /// 分享的链接（消息内容中的 JSON）
        /// </summary>
        public class ContentShare
        {
            /// <summary>
            /// The empty-string defaults stay when a key is missing from the JSON, so readers see
            /// "" instead of null.
            /// </summary>
            public string title = "";
            public string content = "";
            public string imageUrl = "";
            public string url = "";
        }

        /// <summary>
        /// 消息的 standby1：群聊中 @ 的成员，ids 与 nms 按位置对应
        /// </summary>
        public class Standby1
        {
            public string type = "";
            /// <summary>
            /// Starts as empty arrays, so a message with no mentions still has arrays of the same
            /// length.
            /// </summary>
            public string[] ids = new string[0];
            public string[] nms = new string[0];

            public Standby1()
            {
            }

            public Standby1(int type1, Dictionary<string, string> at)
            {
                // The number is stored as text; for example, 3 becomes "3".
                type = type1.ToString();
                // A dictionary's Keys and Values enumerate in the same order, so ids[i] and nms[i]
                // always belong together: {"u1":"A","u2":"B"} gives ids [u1,u2] and nms [A,B]. A
                // null dictionary throws here.
                ids = at.Keys.ToArray();
                nms = at.Values.ToArray();
            }
        }

        /// <summary>
        /// 搜索面板（SearchBy）的初始参数
        /// </summary>
        public class SearchPara
        {
            public string MainName;
            public string SubName;
            public string AddName1;
            public string AddName2;
            public int searchtype;

            /// <summary>
            /// Stores the five values unchanged, without checking them.
            /// </summary>
            public SearchPara(string MainName1, string SubName1, string AddName11, string AddName21, int searchtype1)
            {
                MainName = MainName1;
                SubName = SubName1;
                AddName1 = AddName11;
                AddName2 = AddName21;
                searchtype = searchtype1;
            }
        }

        /// <summary>
        /// 机器人聊天面板（RobotChat）的初始参数
        /// </summary>
        public class ChatInitPara
        {
            public Image RobotImage;
            public string companyname;
            public string companyid;
            public bool isnewconcerd;
            public string robotid;
            public string robotname;
            public Image moduleimage;
            public bool defaultimage;
            public string moduleurl;
            public string modulename;
            public bool moduleExit;
            public string chatcache;
            public int classfiy;

            /// <summary>
            /// The images are stored as references, so the panel shares them with the caller.
            /// </summary>
            public ChatInitPara(Image RobotImage1, string companyname1, string companyid1, bool isnewconcerd1, string robotid1, string robotname1, Image moduleimage1, bool defaultimage1, string moduleurl1, string modulename1, bool moduleExit1, string chatcache1, int classfiy1)
            {
                RobotImage = RobotImage1;
                companyname = companyname1;
                companyid = companyid1;
                isnewconcerd = isnewconcerd1;
                robotid = robotid1;
                robotname = robotname1;
                moduleimage = moduleimage1;
                defaultimage = defaultimage1;
                moduleurl = moduleurl1;
                modulename = modulename1;
                moduleExit = moduleExit1;
                chatcache = chatcache1;
                classfiy = classfiy1;
            }
        }

        /// <summary>
        /// 关注企业的请求参数
        /// </summary>
        public class AttentionPara
        {
            public int pubActId;
            public string token;

            public AttentionPara(int pubActId1, string token1)
            {
                pubActId = pubActId1;
                token = token1;
            }
        }
    }
}
