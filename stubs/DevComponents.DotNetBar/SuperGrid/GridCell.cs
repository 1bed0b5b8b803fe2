// Stand-in for DevComponents DotNetBar SuperGrid's rows and cells: a row holds its cells' values;
// SuperGridControl shows them.
using System.Collections.ObjectModel;

namespace DevComponents.DotNetBar.SuperGrid
{
    public class GridCell
    {
        public GridCell()
        {
        }

        public GridCell(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public GridRow GridRow { get; internal set; }
    }

    public class GridRow
    {
        public GridRow()
        {
            Cells = new GridCellCollection(this);
        }

        public GridRow(params object[] values) : this()
        {
            foreach (object value in values)
                Cells.Add(new GridCell(value));
        }

        public GridCellCollection Cells { get; }
        internal GridPanel GridPanel { get; set; }

        /// <summary>Redraws the row after its cells were changed.</summary>
        public void InvalidateLayout()
        {
            GridPanel?.InvalidateRow(this);
        }
    }

    public class GridCellCollection : Collection<GridCell>
    {
        private readonly GridRow row;

        internal GridCellCollection(GridRow row)
        {
            this.row = row;
        }

        protected override void InsertItem(int index, GridCell item)
        {
            item.GridRow = row;
            base.InsertItem(index, item);
        }
    }
}
