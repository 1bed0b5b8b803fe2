/*
 * Lets a module's click behaviour be set explicitly or derived. While clickType is null, the
 * getter recomputes it from classfiy and id on every read.
 */
using _ChatPanel;

namespace solnotra
{
    public static partial class Func
    {
        public partial class ModuleResult
        {
            private QuickEntryControl.ModuleClickType? clickType;

            /// <summary>
            /// 点击模块图标时：远程模块（classfiy 2）与“远程”项打开远程调试（SHowNewForm），别的模块在浏览器中打开（OpenUrl）
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public QuickEntryControl.ModuleClickType ModleTypeClick
            {
                get { return clickType ?? (classfiy == 2 || id == "-2" ? QuickEntryControl.ModuleClickType.SHowNewForm : QuickEntryControl.ModuleClickType.OpenUrl); }
                set { clickType = value; }
            }

            partial void CopyClickType(ModuleResult m)
            {
                // Copies the resolved value, so a derived behaviour of m becomes fixed on this
                // instance and no longer follows its classfiy or id.
                ModleTypeClick = m.ModleTypeClick;
            }
        }
    }
}
