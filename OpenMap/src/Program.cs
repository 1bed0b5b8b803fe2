/*
 * Starts the map window, handing it only the first command-line argument, or null when there is
 * none.
 */
using System.Windows.Forms;

namespace OpenMap
{
	internal static class Program
	{
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(defaultValue: false);
			string mapArgs = null;
			if ((args != null) && (args.Length > 0))
			{
				mapArgs = args[0];
			}
			Application.Run(new MapForm(mapArgs));
		}
	}
}
