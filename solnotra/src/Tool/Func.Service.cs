/*
 * Four public delegate fields of Service callback types; each stays null until a caller assigns
 * it.
 */
namespace solnotra
{
    /// <summary>
    /// 交给 Service.Startup 的回调
    /// </summary>
    public static partial class Func
    {
        public static Service.OnMessageCallback messaggecallback;
        public static Service.OnAckCallback ack;
        public static Service.OnConnectedCallback connected;
        public static Service.OnAuthedCallback authedcallback;
    }
}
