//------------------------------------------------------------------------------
// Strongly typed access to OpenMap.Properties.Resources (Resources.resx). Every image
// the code names that the first commit does not hold points at one blank placeholder PNG.
//------------------------------------------------------------------------------

namespace OpenMap.Properties {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OpenMap.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_guan_bi_1 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_guan_bi_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_guan_bi_2 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_guan_bi_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_guan_bi_3 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_guan_bi_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_logo {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_zui_da_hua_1 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_zui_da_hua_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_zui_da_hua_2 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_zui_da_hua_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_zui_da_hua_3 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_zui_da_hua_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_zui_xiao_hua_1 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_zui_xiao_hua_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_zui_xiao_hua_2 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_zui_xiao_hua_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liu_lan_qi_zui_xiao_hua_3 {
            get {
                object obj = ResourceManager.GetObject("liu_lan_qi_zui_xiao_hua_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
