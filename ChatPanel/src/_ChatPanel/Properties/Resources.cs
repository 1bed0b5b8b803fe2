/*
 * Exposes bitmaps stored in the assembly's resources as static properties, each read going through
 * one lazily created ResourceManager. Each image property looks up a fixed key with the culture
 * held in resourceCulture and casts the result to Bitmap. Setting Culture changes the lookups made
 * by every later image read. Callers never build the manager themselves, because each property
 * reaches it through ResourceManager on first use.
 */
namespace _ChatPanel.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        /// <summary>
        /// Starts null and is filled on the first read of ResourceManager, then reused for every
        /// lookup.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Shared by all image properties; it stays null until Culture is set.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Holds no instance state, since every member is static; creating an instance gives
        /// nothing the static properties do not.
        /// </summary>
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Without a lock, simultaneous first reads can each build a manager. Each one uses
                // the same base name and assembly, so whichever is stored serves the same data.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's full name. If it does not,
                    // GetObject throws MissingManifestResourceException rather than returning
                    // null.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("_ChatPanel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                // A null value makes ResourceManager fall back to the thread's current UI culture
                // for every lookup.
                return resourceCulture;
            }
            set
            {
                // Takes effect for all later property reads in the process, not just the caller's,
                // because the field is static.
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap bf
        {
            get
            {
                // GetObject returns null for a missing key, and casting null to Bitmap yields null
                // without an exception. An entry of another type makes the cast throw
                // InvalidCastException.
                object obj = ResourceManager.GetObject("bf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cha_kan_geng_duo_xiao_xi
        {
            get
            {
                object obj = ResourceManager.GetObject("cha_kan_geng_duo_xiao_xi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cha_kan_xiang_qing_jian_tou
        {
            get
            {
                object obj = ResourceManager.GetObject("cha_kan_xiang_qing_jian_tou", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap duan_kai_1
        {
            get
            {
                // duan_kai_1, duan_kai_2 and duan_kai_3 are separate keys. Code choosing one of
                // them by a number has to map that number to these properties itself, since no
                // indexed accessor exists.
                object obj = ResourceManager.GetObject("duan_kai_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap duan_kai_2
        {
            get
            {
                object obj = ResourceManager.GetObject("duan_kai_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap duan_kai_3
        {
            get
            {
                object obj = ResourceManager.GetObject("duan_kai_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dui_fang_yu_yin_1
        {
            get
            {
                // Follows the same lookup as every property above. The key string must stay
                // identical to the entry name in the resource file, including case and the numeric
                // suffix.
                object obj = ResourceManager.GetObject("dui_fang_yu_yin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dui_fang_yu_yin_2
        {
            get
            {
                object obj = ResourceManager.GetObject("dui_fang_yu_yin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dui_fang_yu_yin_3
        {
            get
            {
                object obj = ResourceManager.GetObject("dui_fang_yu_yin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap filefailed
        {
            get
            {
                object obj = ResourceManager.GetObject("filefailed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap filesuccess
        {
            get
            {
                object obj = ResourceManager.GetObject("filesuccess", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap loaddown
        {
            get
            {
                object obj = ResourceManager.GetObject("loaddown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wei_du_yu_yin
        {
            get
            {
                object obj = ResourceManager.GetObject("wei_du_yu_yin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wo_fang_yu_yin_1
        {
            get
            {
                // Reads the current resourceCulture at each call. Changing Culture between reads
                // can return images from different cultures for the same key.
                object obj = ResourceManager.GetObject("wo_fang_yu_yin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wo_fang_yu_yin_2
        {
            get
            {
                object obj = ResourceManager.GetObject("wo_fang_yu_yin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wo_fang_yu_yin_3
        {
            get
            {
                object obj = ResourceManager.GetObject("wo_fang_yu_yin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap yong_hu_tou_xiang_xiao1
        {
            get
            {
                // The key ends in "1", and the lookup uses the full string as written, so the
                // entry must carry that suffix.
                object obj = ResourceManager.GetObject("yong_hu_tou_xiang_xiao1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap yuan_dian_1
        {
            get
            {
                // Shares the null-on-missing and throw-on-wrong-type behaviour of every other
                // image property here.
                object obj = ResourceManager.GetObject("yuan_dian_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
