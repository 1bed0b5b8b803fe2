// Stand-in for DevComponents DotNetBar SuperGrid's GridColumn: header, width and the cell editor
// that shows the column's cells (made from EditorType and EditorParams).
using System;
using System.Collections.ObjectModel;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid
{
    public class GridColumn
    {
        private Type editorType;
        private object[] editorParams;
        private IGridCellEditControl editControl;
        private IGridCellEditControl renderControl;

        public string Name { get; set; } = "";
        public string HeaderText { get; set; } = "";
        public int Width { get; set; } = 100;
        public int FillWeight { get; set; } = 100;
        public int FilterPopupMaxItems { get; set; }
        public object DefaultNewRowCellValue { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public ColumnHeaderVisualStyles HeaderStyles { get; } = new ColumnHeaderVisualStyles();
        internal GridPanel GridPanel { get; set; }

        /// <summary>The type of the control that shows the cells; null shows them as text.</summary>
        public Type EditorType
        {
            get { return editorType; }
            set { editorType = value; ResetEditor(); }
        }

        /// <summary>The arguments EditorType's constructor is called with.</summary>
        public object[] EditorParams
        {
            get { return editorParams; }
            set { editorParams = value; ResetEditor(); }
        }

        /// <summary>The one control, shared by all cells of the column, that shows each cell.</summary>
        public IGridCellEditControl EditControl
        {
            get
            {
                if (editControl == null && editorType != null)
                    editControl = (IGridCellEditControl)Activator.CreateInstance(editorType, editorParams);
                return editControl;
            }
        }

        /// <summary>A second editor instance that only draws the cells, so painting leaves EditControl's cell alone.</summary>
        internal IGridCellEditControl RenderControl
        {
            get
            {
                if (renderControl == null && editorType != null)
                    renderControl = (IGridCellEditControl)Activator.CreateInstance(editorType, editorParams);
                return renderControl;
            }
        }

        private void ResetEditor()
        {
            editControl = null;
            renderControl = null;
            GridPanel?.ColumnsChanged();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridPanel panel;

        internal GridColumnCollection(GridPanel panel)
        {
            this.panel = panel;
        }

        public GridColumn this[string name]
        {
            get
            {
                foreach (GridColumn column in this)
                    if (column.Name == name)
                        return column;
                return null;
            }
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.GridPanel = panel;
            base.InsertItem(index, item);
            panel.ColumnsChanged();
        }
    }
}
