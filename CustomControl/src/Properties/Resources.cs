/*
 * Gives typed access to bitmaps kept in the assembly's embedded resource set. Each static property
 * asks one lazily created ResourceManager for an object by name and casts the result to Bitmap.
 */
namespace CustomControl.Properties
{
    /// <summary>
    /// Images of CustomControl (ComboxPanel, HistoryInfo), read from the embedded resource set
    /// "CustomControl.Properties.Resources".
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and then reused by every image property.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Never assigned here, so it stays null and GetObject looks each name up for the thread's
        /// current UI culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("CustomControl.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap fen_ge_xian_3
        {
            get
            {
                // GetObject returns null for a name the set lacks, and the cast then gives null
                // instead of throwing; an entry of another type throws InvalidCastException here.
                object obj = ResourceManager.GetObject("fen_ge_xian_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap qing_chu_1
        {
            get
            {
                object obj = ResourceManager.GetObject("qing_chu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap qing_chu_2
        {
            get
            {
                object obj = ResourceManager.GetObject("qing_chu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap qing_chu_3
        {
            get
            {
                object obj = ResourceManager.GetObject("qing_chu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
