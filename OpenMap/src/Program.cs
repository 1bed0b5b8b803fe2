using System.Windows.Forms;

namespace OpenMap
{
	internal static class Program
	{
		private static void Main(string[] args11)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(defaultValue: false);
			string text = null;
			if ((args11 != null) && (args11.Length > 0))
			{
				// Only the first argument is used, so a "lat,lng,name" value containing spaces has
				// to be quoted.
				text = args11[0];
			}
			// A null argument makes the form open its built-in default location.
			Application.Run(new MapForm(text));
		}
	}
}
