/*
 * Mirrors the endpoint set for a local network deployment and adds IoTAuthInfoUrl. The class is
 * not static, but all its members are static fields.
 */
namespace solnotra.Tool
{
	public class LanUrlList
	{
		public static string ServiceUrl = "192.168.1.4";

		public static string Chat = "http://192.168.1.168:10000";

		public static string Search = "http://192.168.1.253:10000";

		public static string AddUrl = "http://192.168.1.253/dzrweb/";

		public static string OpenUrl = "http://192.168.1.253/dzrweb/auth.html?";

		public static string IoTAuthInfoUrl = "http://192.168.1.168:8000";

		public static string WebsocketUrl = "ws://192.168.1.253/ws";
	}
}
