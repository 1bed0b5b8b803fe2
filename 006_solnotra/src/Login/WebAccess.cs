namespace solnotra.Login
{
    /// <summary>
    /// 通过webservice服务器登录的返回结果:成功登录返回的数据,失败返回""
    /// </summary>
    public delegate void WebAccessResponseHandle(string content);

    /// <summary>
    /// webservice登录的访问者:登录结果交给OnWebAccessResponse
    /// </summary>
    public class WebAccess
    {
        public WebAccessResponseHandle OnWebAccessResponse;
    }
}
