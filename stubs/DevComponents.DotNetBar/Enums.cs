// Stand-in for DevComponents DotNetBar's style enums (the library is not served): only the members
// the designer code sets.
namespace DevComponents.DotNetBar
{
    public enum eStyleBorderType { None, Solid }
    public enum eCornerType { Inherit, Square, Rounded }
    public enum eHorizontalItemsAlignment { Left, Center, Right }
    public enum eDotNetBarStyle { StyleManagerControlled, OfficeMobile2014 }
    public enum eStyle { Metro }
    public enum eBorderType { None, SingleLine }
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
    public enum eColorSchemePart { None, PanelText }
    public enum eButtonColor { Flat }
}
