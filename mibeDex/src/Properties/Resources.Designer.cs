//------------------------------------------------------------------------------
// Strongly typed access to mibeDex.Properties.Resources (Resources.resx). Every image
// the code names that the first commit does not hold points at one blank placeholder PNG.
//------------------------------------------------------------------------------

namespace mibeDex.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("mibeDex.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap deng_lu_xia_la_1 {
            get {
                object obj = ResourceManager.GetObject("deng_lu_xia_la_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deng_lu_xia_la_2 {
            get {
                object obj = ResourceManager.GetObject("deng_lu_xia_la_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deng_lu_xia_la_3 {
            get {
                object obj = ResourceManager.GetObject("deng_lu_xia_la_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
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
    }
}
