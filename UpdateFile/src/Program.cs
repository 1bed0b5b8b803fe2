/*
 * Entry point for the updater: joins the command-line arguments into one string and runs the
 * upgrade dialog modally. Only when that dialog ends with OK does it start StartForm, passing the
 * version, update items and startup path that the dialog wrote back through ref parameters. With
 * no arguments it exits at once.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace UpdateFile
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args11)
        {
            //如果他传过来，参数的话
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string args = "";
            if (args11 != null && args11.Length > 0)
            {
                for (int i = 0; i < args11.Length; i++)
                {
                    // Arguments are joined with no separator and each '@' becomes a space; the
                    // dialog then splits the result on commas, so fields must be comma-separated.
                    args += args11[i].Replace('@', ' ');
                }
            }
            else
            {
                return;
            }

            string version = "";
            string[] subitem=null;
            string StartUp = "";
            // The dialog's constructor reads the update configuration and fills these three
            // values; they keep their initial empty or null values if it cannot.
            Form main = new UpgradeProgress2(args, ref subitem, ref version, ref StartUp);
            main.ShowDialog();
            if (main.DialogResult == DialogResult.OK)
            {
                Application.Run(new StartForm(version,subitem,StartUp) { StartPosition = FormStartPosition.CenterScreen });
            }
        }

        /// <summary>
        /// Reads the Version, UpdateItem and StartUp attributes of Application/Node; any failure
        /// leaves the ref values unchanged.
        /// </summary>
        private static void GetUpdatePara(string path, ref string[] subitem, ref string version,ref string startup)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                XmlNode ProjectNode = xmlDoc.SelectSingleNode("Application/Node");
                version = ((XmlElement)ProjectNode).GetAttribute("Version");
                string _subitem=((XmlElement)ProjectNode).GetAttribute("UpdateItem");
                startup = ((XmlElement)ProjectNode).GetAttribute("StartUp");
                if (!string.IsNullOrEmpty(_subitem))
                {
                    subitem = _subitem.Split(';');
                }
            }
            catch
            {
            }
        }
    }
}
