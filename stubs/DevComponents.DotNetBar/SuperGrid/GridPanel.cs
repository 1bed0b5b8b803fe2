// Stand-in for DevComponents DotNetBar SuperGrid's GridPanel: the columns and rows of a grid, and
// the settings the designer gives them; SuperGridControl shows them.
using System.Collections.ObjectModel;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid
{
    public class GridPanel
    {
        internal GridPanel(SuperGridControl grid)
        {
            SuperGrid = grid;
            Columns = new GridColumnCollection(this);
            Rows = new GridRowCollection(this);
        }

        internal SuperGridControl SuperGrid { get; }
        public GridColumnCollection Columns { get; }
        public GridRowCollection Rows { get; }
        public DefaultVisualStyles DefaultVisualStyles { get; } = new DefaultVisualStyles();
        public bool AutoGenerateColumns { get; set; } = true;
        public bool AutoSelectDeleteBoundRows { get; set; } = true;
        public bool AutoSelectNewBoundRows { get; set; } = true;
        public ColumnHeaderClickBehavior ColumnGroupHeaderClickBehavior { get; set; }
        public ColumnHeaderClickBehavior ColumnHeaderClickBehavior { get; set; }
        public int DefaultRowHeight { get; set; } = 20;
        public bool FocusCuesEnabled { get; set; } = true;
        public bool MultiSelect { get; set; } = true;
        public SelectionGranularity SelectionGranularity { get; set; }
        public bool ShowRowHeaders { get; set; } = true;

        internal void ColumnsChanged()
        {
            SuperGrid.ShowColumns();
        }

        internal void RowsChanged()
        {
            SuperGrid.ShowRows();
        }

        internal void InvalidateRow(GridRow row)
        {
            SuperGrid.ShowRow(Rows.IndexOf(row));
        }
    }

    /// <summary>
    /// Only inserting and clearing rows updates the control; removing or replacing a row leaves its
    /// RowCount unchanged in this stub, unlike SuperGrid, which updates on any change to Rows.
    /// </summary>
    public class GridRowCollection : Collection<GridRow>
    {
        private readonly GridPanel panel;

        internal GridRowCollection(GridPanel panel)
        {
            this.panel = panel;
        }

        protected override void InsertItem(int index, GridRow item)
        {
            item.GridPanel = panel;
            base.InsertItem(index, item);
            panel.RowsChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            panel.RowsChanged();
        }
    }
}
