/*
 * Action numbers sent with requests; only userLogin, value 4, is defined.
 */
namespace solnotra
{
    /// <summary>
    /// 长连接请求的动作号：登录和注册的请求（LoginApp、RegisterApp）为 4
    /// </summary>
    public enum ActIdOption
    {
        userLogin = 4
    }
}
