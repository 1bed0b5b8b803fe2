namespace solnotra
{
    public delegate void WebAccessResponseHandle(string content);

    /// <summary>
    /// Web access of the remote-debugging login: the reply of a request goes to
    /// OnWebAccessResponse ("" when the request failed).
    /// </summary>
    public class WebAccess
    {
        public WebAccessResponseHandle OnWebAccessResponse;
    }
}
