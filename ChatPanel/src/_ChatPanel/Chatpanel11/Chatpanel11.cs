/*
 * Holds the data for a click on a chat panel item: the kind of click, an optional head image and
 * robot ID, and an EnterpriseInfo record. EnterpriseInfo turns string codes into typed values.
 * ClickItemEventArgs builds an EnterpriseInfo through whichever of its three constructors fits the
 * data at hand.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Resources;
using System.Media;
namespace _ChatPanel.Chatpanel11
{
    class DataType
    {
        public DataType()
        {

        }
    }
    public class EnterpriseInfo
    {
        public Image img;
        public string detailedAddr;
        public string intro;
        public bool isAttent;
        public string pubActId;
        public string pubActName;
        public string telephone;
        public string verified;
        public string addr;
        /// <summary>
        /// Every value arrives as a string. isAttent1 and verified1 are codes converted below, and
        /// the rest are stored unchanged.
        /// </summary>
        public EnterpriseInfo(Image img1, string detailedAddr1, string intro1, string isAttent1, string pubActId1, string pubActName1, string telephone1, string verified1, string addr1)
        {
            this.img = img1;
            this.detailedAddr = detailedAddr1;
            this.intro = intro1;

            // Only the exact string "1" marks the item as followed; "0", null or any other value
            // leaves it false.
            this.isAttent = false;
            if (isAttent1 == "1")
            {
                this.isAttent = true;
            }
            this.pubActId = pubActId1;
            this.pubActName = pubActName1;
            this.telephone = telephone1;
            // Codes "2", "1" and "0" become the verified, in-progress and unverified labels. Any
            // other code, null included, leaves verified null.
            if (verified1 == "2")
            {
                this.verified = "已认证";
            }
            if (verified1 == "1")
            {
                this.verified = "认证中";
            }
            if (verified1 == "0")
            {
                this.verified = "未认证";
            }
            this.addr = addr1;
        }
        /// <summary>
        /// Leaves every field at its default (null strings and image, isAttent false), so callers
        /// can fill in only the fields they need.
        /// </summary>
        public EnterpriseInfo()
        {

        }
    }
    public enum ClickType
    {
        ClickSwitch,
        ClickOpen,
        ClickClose,
        ClickSearch,
        ClickConcerd,//搜索框关注按钮
        ClickPopupDetail,//上方悬浮窗
        ClickSubItem,
        UpdateClick,
        ClickChildWindowDetail,//下方详细信息窗口
        ClickEnterApply,//下方窗口发起会话
        MoveOnSwitch,
        MoveLeaveSwitch,
        QingChu
    }
    public class ClickItemEventArgs
    {
        /// <summary>
        /// Stays ClickClose unless the full constructor sets it.
        /// </summary>
        public ClickType Type = ClickType.ClickClose;
        public Image HeadImg;
        public bool HaveConcerd;
        public EnterpriseInfo EnterInfo;
        public string RobotID = "";

        /// <summary>
        /// Sets only the name and ID; HeadImg stays null and RobotID stays empty.
        /// </summary>
        public ClickItemEventArgs(string CompanyName1, string CompanyID1)
        {
            this.EnterInfo = new EnterpriseInfo();
            this.EnterInfo.pubActName = CompanyName1;
            this.EnterInfo.pubActId = CompanyID1;

        }
        /// <summary>
        /// The image goes into HeadImg, while EnterInfo.img stays null.
        /// </summary>
        public ClickItemEventArgs(string CompanyName1, string CompanyID1, string RobotID1, Image img)
        {
            this.EnterInfo = new EnterpriseInfo();
            this.EnterInfo.pubActName = CompanyName1;
            this.EnterInfo.pubActId = CompanyID1;
            this.RobotID = RobotID1;
            this.HeadImg = img;
        }
        /// <summary>
        /// Here the image goes into EnterInfo.img and HeadImg stays null; HaveConcerd is not set
        /// from isAttent1 and stays false.
        /// </summary>
        public ClickItemEventArgs(
                                      Image img1,//商家头像
                                      string detailedAddr1,//商家详细地址
                                      string intro1,//商家介绍
                                      string isAttent1,//是否已关注
                                      string pubActId1,//商家ID
                                      string pubActName1,//商家名称
                                      string telephone1,//商家电话
                                      string verified1,//商家认证
                                      ClickType Type1,
                                      string addr1)
        {
            this.Type = Type1;
            this.EnterInfo = new EnterpriseInfo(img1, detailedAddr1, intro1, isAttent1, pubActId1, pubActName1, telephone1, verified1, addr1);
        }
    }

}
