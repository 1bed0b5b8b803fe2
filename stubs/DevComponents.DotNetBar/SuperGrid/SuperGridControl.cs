// Stand-in for DevComponents DotNetBar's SuperGridControl: a WinForms DataGridView (virtual mode)
// that shows PrimaryGrid's columns and rows. A cell of a column with a cell editor is drawn by that
// editor control; a click on it goes to the editor's button under the mouse.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid
{
    public class SuperGridControl : DataGridView
    {
        public SuperGridControl()
        {
            PrimaryGrid = new GridPanel(this);
            VirtualMode = true;
            // Every cell is read-only in this stub, where SuperGrid lets cells be edited unless
            // they are set read-only; cell editors here only paint and pass clicks to their
            // buttons.
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BorderStyle = BorderStyle.None;
            BackgroundColor = Color.White;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        }

        public GridPanel PrimaryGrid { get; }
        public DefaultVisualStyles DefaultVisualStyles { get; } = new DefaultVisualStyles();
        public FilterExprColors FilterExprColors { get; } = new FilterExprColors();

        internal void ShowColumns()
        {
            if (InvokeRequired) { Invoke(new MethodInvoker(ShowColumns)); return; }
            RowCount = 0;
            Columns.Clear();
            foreach (GridColumn gc in PrimaryGrid.Columns)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = gc.Name;
                col.HeaderText = gc.HeaderText;
                col.Width = gc.Width;
                col.FillWeight = gc.FillWeight;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (gc.AutoSizeMode == ColumnAutoSizeMode.Fill)
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Columns.Add(col);
            }
            FitColumns();
            ShowRows();
        }

        /// <summary>
        /// Columns take the widths the code sets and a Fill column the rest; where the rest is narrower than the
        /// Fill column's cell editor (e.g. the device grid's three operation buttons), the other columns give up
        /// room in proportion to their widths.
        /// </summary>
        private void FitColumns()
        {
            if (Columns.Count != PrimaryGrid.Columns.Count) return;
            int set = 0, need = 0;
            foreach (GridColumn gc in PrimaryGrid.Columns)
            {
                if (gc.AutoSizeMode != ColumnAutoSizeMode.Fill) set += gc.Width;
                else if (gc.RenderControl is Control editor)
                {
                    editor.Font = DefaultCellStyle.Font ?? Font;
                    need += editor.GetPreferredSize(Size.Empty).Width;
                }
            }
            int width = ClientSize.Width - (RowHeadersVisible ? RowHeadersWidth : 0);
            double scale = set > 0 && width - set < need ? Math.Max(0, width - need) / (double)set : 1;
            for (int i = 0; i < Columns.Count; i++)
                if (PrimaryGrid.Columns[i].AutoSizeMode != ColumnAutoSizeMode.Fill)
                    Columns[i].Width = Math.Max(5, (int)(PrimaryGrid.Columns[i].Width * scale));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitColumns();
        }

        internal void ShowRows()
        {
            if (InvokeRequired) { Invoke(new MethodInvoker(ShowRows)); return; }
            RowTemplate.Height = PrimaryGrid.DefaultRowHeight;
            RowHeadersVisible = PrimaryGrid.ShowRowHeaders;
            MultiSelect = PrimaryGrid.MultiSelect;
            RowCount = 0;
            if (Columns.Count > 0)
                RowCount = PrimaryGrid.Rows.Count;
            Invalidate();
        }

        internal void ShowRow(int index)
        {
            if (index < 0 || index >= RowCount) return;
            if (InvokeRequired) { Invoke(new MethodInvoker(() => InvalidateRow(index))); return; }
            InvalidateRow(index);
        }

        /// <summary>
        /// Styles are read once, when the handle is made, so later changes to them are not shown
        /// here, unlike SuperGrid.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            CellVisualStyle cell = DefaultVisualStyles.CellStyles.Default;
            if (cell.Font != null) DefaultCellStyle.Font = cell.Font;
            if (!cell.TextColor.IsEmpty) DefaultCellStyle.ForeColor = cell.TextColor;
            // Of the cell alignments only MiddleLeft is applied; SuperGrid honours every Alignment
            // value.
            if (cell.Alignment == Alignment.MiddleLeft) DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            if (cell.Margin != null) DefaultCellStyle.Padding = new System.Windows.Forms.Padding(cell.Margin.Left, cell.Margin.Top, cell.Margin.Right, cell.Margin.Bottom);
            // The selection colours are fixed here, whatever the styles give; MouseOver,
            // SelectedMouseOver and Background styles are never read, so rows get no hover
            // highlight as they do in SuperGrid.
            DefaultCellStyle.SelectionBackColor = Color.FromArgb(230, 244, 250);
            DefaultCellStyle.SelectionForeColor = DefaultCellStyle.ForeColor;
            ColumnHeaderVisualStyle header = DefaultVisualStyles.ColumnHeaderStyles.Default;
            EnableHeadersVisualStyles = false;
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            ColumnHeadersDefaultCellStyle.BackColor = Color.White;
            if (header.Font != null) ColumnHeadersDefaultCellStyle.Font = header.Font;
            if (!header.TextColor.IsEmpty) ColumnHeadersDefaultCellStyle.ForeColor = header.TextColor;
            GridPanelVisualStyle panel = PrimaryGrid.DefaultVisualStyles.GridPanelStyle;
            // Line colours are ignored and grid lines are only kept or dropped all together,
            // whereas SuperGrid draws horizontal and vertical lines each in its own colour and
            // pattern.
            if (panel.HorizontalLinePattern == LinePattern.None && panel.VerticalLinePattern == LinePattern.None)
                CellBorderStyle = DataGridViewCellBorderStyle.None;
            ColumnHeadersHeight = Math.Max(PrimaryGrid.DefaultRowHeight, 23);
        }

        private GridCell GetGridCell(int row, int column)
        {
            if (row < 0 || row >= PrimaryGrid.Rows.Count) return null;
            GridCellCollection cells = PrimaryGrid.Rows[row].Cells;
            return column < cells.Count ? cells[column] : null;
        }

        /// <summary>Sets up the column's editor control for one cell, sized to it.</summary>
        private Control GetEditor(int row, int column, Rectangle bounds, bool render)
        {
            if (column < 0 || column >= PrimaryGrid.Columns.Count) return null;
            GridColumn gc = PrimaryGrid.Columns[column];
            Control editor = (render ? gc.RenderControl : gc.EditControl) as Control;
            if (editor == null) return null;
            editor.BackColor = BackgroundColor;
            editor.Font = DefaultCellStyle.Font ?? Font;
            editor.Size = bounds.Size;
            ((IGridCellEditControl)editor).EditorCell = GetGridCell(row, column);
            editor.PerformLayout();
            return editor;
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            GridCell cell = GetGridCell(e.RowIndex, e.ColumnIndex);
            e.Value = cell == null || cell.Value == null ? "" : cell.Value.ToString();
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.RowIndex < 0 || e.Handled) return;
            Control editor = GetEditor(e.RowIndex, e.ColumnIndex, e.CellBounds, true);
            if (editor == null) return;
            e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            PaintEditor(e.Graphics, editor, e.CellBounds);
            e.Handled = true;
        }

        /// <summary>Draws the editor's image, or its visible buttons as flat text buttons.</summary>
        private static void PaintEditor(Graphics g, Control editor, Rectangle bounds)
        {
            // An editor is never drawn as itself: only a PictureBox's image or the text of visible
            // child controls appears, where SuperGrid renders the whole control in the cell.
            PictureBox picture = editor as PictureBox;
            if (picture != null)
            {
                if (picture.Image != null)
                    g.DrawImage(picture.Image, bounds.X + (bounds.Width - picture.Image.Width) / 2, bounds.Y + (bounds.Height - picture.Image.Height) / 2, picture.Image.Width, picture.Image.Height);
                return;
            }
            foreach (Control child in editor.Controls)
            {
                if (!child.Visible) continue;
                Rectangle r = new Rectangle(bounds.X + child.Left, bounds.Y + child.Top, child.Width, child.Height);
                Color color = child.Enabled ? child.ForeColor : SystemColors.GrayText;
                TextRenderer.DrawText(g, child.Text, editor.Font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            Control editor = GetEditor(e.RowIndex, e.ColumnIndex, GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false), false);
            Button button = editor?.GetChildAtPoint(e.Location) as Button;
            if (button != null && button.Enabled && button.Visible)
                button.PerformClick();
            InvalidateRow(e.RowIndex);
        }
    }

    public class FilterExprColors
    {
        public Color SysFunction { get; set; }
    }
}
