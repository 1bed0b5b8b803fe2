using System.Collections.Generic;
using System.Drawing;

namespace solnotra
{
    /// <summary>
    /// 个人名片（主窗体的叫法）：好友、企业同事、其他人员、未注册四种状态，按状态打开 FriendPersonCard
    /// </summary>
    public class FriendPersonCard1 : FriendPersonCard
    {
        public new enum CardState
        {
            Friend,
            NotFriendFromDepartment,
            NotFriendNotFromDepartment,
            NotRegister,
        }

        public FriendPersonCard1(Func.MyFriendInfo info, List<string> companynames, bool showloading, string note, Func.PersonInOneCompany personincompany, CardState state)
            : base(info, companynames, ToCardState(state, personincompany), personincompany, showloading, note, state == CardState.NotFriendFromDepartment, UserImage(info.memId))
        {
        }

        //有企业资料时显示企业信息
        private static FriendPersonCard.CardState ToCardState(CardState state, Func.PersonInOneCompany personincompany)
        {
            if (state == CardState.NotRegister)
            {
                return FriendPersonCard.CardState.NotRegister;
            }
            if (state == CardState.NotFriendFromDepartment || personincompany != null)
            {
                return FriendPersonCard.CardState.Departmen;
            }
            return FriendPersonCard.CardState.Normal;
        }

        private static Image UserImage(string memid)
        {
            bool found = false;
            return Func.GetUserImage(memid, Properties.Resources.tou_xiang_te_xiao, ref found);
        }
    }
}
