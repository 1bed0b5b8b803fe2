//------------------------------------------------------------------------------
// Strongly typed access to UpdateFile.Properties.Resources (Resources.resx). Every image
// the code names that the first commit does not hold points at one blank placeholder PNG.
//------------------------------------------------------------------------------

namespace UpdateFile.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UpdateFile.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap guan_bi_4 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_5 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_6 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hei_zui_xiao_hua_1 {
            get {
                object obj = ResourceManager.GetObject("hei_zui_xiao_hua_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hei_zui_xiao_hua_2 {
            get {
                object obj = ResourceManager.GetObject("hei_zui_xiao_hua_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hei_zui_xiao_hua_3 {
            get {
                object obj = ResourceManager.GetObject("hei_zui_xiao_hua_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xia_zai_jin_du_tiao {
            get {
                object obj = ResourceManager.GetObject("xia_zai_jin_du_tiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xia_zai_jin_du_tiao_di_kuang {
            get {
                object obj = ResourceManager.GetObject("xia_zai_jin_du_tiao_di_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xian_kuang_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("xian_kuang_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xian_kuang_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("xian_kuang_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xian_kuang_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("xian_kuang_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
