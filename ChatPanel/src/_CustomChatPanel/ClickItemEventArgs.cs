/*
 * Carries the data for a click in a chat panel list: which item was picked or cleared, and how.
 * One constructor describes a chosen enterprise with its robot ID and head image. The other
 * describes a cleared selection and the member IDs it removes. Both constructors build a new
 * EnterpriseInfo from the name and ID.
 */
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.Chatpanel11;

namespace _CustomChatPanel
{
    /// <summary>
    /// ChatPanel 列表控件（已选列表、表情包、号码下拉）的点击参数，Type 用本命名空间的 ClickType。
    /// </summary>
    public class ClickItemEventArgs
    {
        /// <summary>
        /// Neither constructor sets Type, so it stays ClickClose unless the caller assigns it.
        /// </summary>
        public ClickType Type = ClickType.ClickClose;
        public Image HeadImg;
        public EnterpriseInfo EnterInfo;
        public string RobotID = "";
        /// <summary>
        /// 表情包在“收藏”页被点击。
        /// </summary>
        public bool IsFavourite = false;
        /// <summary>
        /// 被清除的已选项是组合项（部门/群），Removeid 是它包含的成员。
        /// </summary>
        public bool IsCombination = false;
        /// <summary>
        /// Only the second constructor sets this. After the first one it stays null.
        /// </summary>
        public List<string> Removeid;

        public ClickItemEventArgs(string CompanyName1, string CompanyID1, string RobotID1, Image img)
        {
            this.EnterInfo = new EnterpriseInfo();
            this.EnterInfo.pubActName = CompanyName1;
            this.EnterInfo.pubActId = CompanyID1;
            this.RobotID = RobotID1;
            this.HeadImg = img;
        }

        /// <summary>
        /// With this constructor HeadImg stays null and RobotID stays empty.
        /// </summary>
        public ClickItemEventArgs(string CompanyName1, string CompanyID1, List<string> removeid, bool isCombination)
        {
            this.EnterInfo = new EnterpriseInfo();
            this.EnterInfo.pubActName = CompanyName1;
            this.EnterInfo.pubActId = CompanyID1;
            this.Removeid = removeid;
            this.IsCombination = isCombination;
        }
    }
}
