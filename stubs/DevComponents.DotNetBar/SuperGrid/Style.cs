// Stand-in for DevComponents DotNetBar SuperGrid's visual-style classes: they keep what the designer
// sets; SuperGridControl reads fonts, colours, alignment, margin and line pattern from them.
using System.Drawing;

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    /// <summary>
    /// This stub's Alignment has only four values; SuperGrid's also has the other top, middle and
    /// bottom positions.
    /// </summary>
    public enum Alignment { NotSet, TopLeft, MiddleLeft, MiddleCenter }
    public enum LinePattern { NotSet, None, Solid }

    public class Padding
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    public class Background
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
    }

    public class BorderColor
    {
        public Color Left { get; set; }
        public Color Right { get; set; }
        public Color Top { get; set; }
        public Color Bottom { get; set; }
    }

    public class CellVisualStyle
    {
        public Alignment Alignment { get; set; }
        public Font Font { get; set; }
        public Padding Margin { get; set; }
        public Color TextColor { get; set; }
        public Background Background { get; set; }
    }

    public class CellVisualStyles
    {
        public CellVisualStyle Default { get; } = new CellVisualStyle();
        public CellVisualStyle MouseOver { get; } = new CellVisualStyle();
        public CellVisualStyle SelectedMouseOver { get; } = new CellVisualStyle();
    }

    public class ColumnHeaderVisualStyle
    {
        public BorderColor BorderColor { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }

    public class ColumnHeaderVisualStyles
    {
        public ColumnHeaderVisualStyle Default { get; } = new ColumnHeaderVisualStyle();
    }

    public class GridPanelVisualStyle
    {
        public BorderColor BorderColor { get; set; }
        public Color HeaderLineColor { get; set; }
        public Color HorizontalLineColor { get; set; }
        public LinePattern HorizontalLinePattern { get; set; }
        public Color VerticalLineColor { get; set; }
        public LinePattern VerticalLinePattern { get; set; }
    }

    public class RowVisualStyle
    {
        public Background Background { get; set; }
    }

    public class RowVisualStyles
    {
        public RowVisualStyle MouseOver { get; } = new RowVisualStyle();
        public RowVisualStyle SelectedMouseOver { get; } = new RowVisualStyle();
    }

    public class DefaultVisualStyles
    {
        public CellVisualStyles CellStyles { get; } = new CellVisualStyles();
        public ColumnHeaderVisualStyles ColumnHeaderStyles { get; } = new ColumnHeaderVisualStyles();
        public GridPanelVisualStyle GridPanelStyle { get; } = new GridPanelVisualStyle();
        public RowVisualStyles RowStyles { get; } = new RowVisualStyles();
    }
}
