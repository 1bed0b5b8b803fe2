/*
 * Holds the endpoint addresses for the public deployment as mutable static fields, so callers read
 * them directly and code may reassign them at runtime.
 */
namespace solnotra.Tool
{
	public static class InternetUrlList
	{
		public static string ServiceUrl = "www.portal.example";

		public static string Chat = "http://ec.portal.example:10000";

		public static string Search = "http://www.portal.example/apis";

		public static string AddUrl = "http://www.portal.example/dzrweb/";

		public static string OpenUrl = "http://www.portal.example/dzrweb/auth.html?";

		public static string WebsocketUrl = "ws://www.portal.example/ws";
	}
}
