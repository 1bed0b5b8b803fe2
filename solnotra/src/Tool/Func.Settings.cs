/*
 * Checks an account against the comma-separated login lists that XmlHelper.GetHaveLogin reads from
 * SettingTablename through databasecfg.
 */
using System.Linq;

namespace solnotra
{
    /// <summary>
    /// 本地设置库中的登录设置
    /// </summary>
    public static partial class Func
    {
        public static XmlHelper.AutoLoginPara AutoLoginPara1 = new XmlHelper.AutoLoginPara();

        /// <summary>
        /// 自动登录的账号是否已在本机登录
        /// </summary>
        public static bool GetIfLogin()
        {
            return GetIfLogin(0, AutoLoginPara1.username);
        }

        /// <summary>
        /// 该账号是否已在本机登录（设置库的 LoginPhone / LoginMemid 列表）；type 0 按手机号，其他按成员号
        /// </summary>
        public static bool GetIfLogin(int type, string user)
        {
            string memid = "";
            string phone = "";
            XmlHelper.GetHaveLogin(SettingTablename, databasecfg, ref memid, ref phone);
            string list = type == 0 ? phone : memid;
            // Matching is exact per entry: with phone list "a,b", user "b" is found but a prefix
            // of it is not. A null or empty user never counts as logged in.
            return !string.IsNullOrEmpty(user) && list.Split(',').Contains(user);
        }
    }
}
