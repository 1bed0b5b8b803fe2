// Stand-in for DevComponents DotNetBar SuperGrid's enums: only the members the code sets.
namespace DevComponents.DotNetBar.SuperGrid
{
    public enum ImageSizeMode { Normal, CenterImage, Centered }
    public enum ColumnHeaderClickBehavior { None, Select, SortAndReorder }
    public enum SelectionGranularity { Cell, Row }
    public enum ColumnAutoSizeMode { NotSet, None, Fill }
}
