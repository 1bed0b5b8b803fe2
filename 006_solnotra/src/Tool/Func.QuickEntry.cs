using _ChatPanel;

namespace solnotra
{
    public static partial class Func
    {
        public partial class ModuleResult
        {
            [Newtonsoft.Json.JsonIgnore]
            public QuickEntryControl.ModuleClickType ModleTypeClick = QuickEntryControl.ModuleClickType.SHowNewForm;

            partial void CopyClickType(ModuleResult m)
            {
                ModleTypeClick = m.ModleTypeClick;
            }
        }
    }
}
