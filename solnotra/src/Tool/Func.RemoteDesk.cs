namespace solnotra
{
    public static partial class Func
    {
        /// <summary>
        /// 正在进行的远程协助窗口
        /// </summary>
        public static RemoteDesk remoteform;
    }
}
