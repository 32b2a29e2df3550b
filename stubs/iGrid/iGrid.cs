// Stand-in for the iGrid grid control (TenTec.Windows.iGridLib): only the members HObO calls.
namespace TenTec.Windows.iGridLib
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public delegate void iGAfterCommitEditEventHandler(object sender, iGAfterCommitEditEventArgs e);

    public delegate void iGCellDoubleClickEventHandler(object sender, iGCellDoubleClickEventArgs e);

    /// <summary>
    /// A grid of columns and rows shown by an inner DataGridView. Cells keep the objects set from
    /// code; the view only shows them as text in their colours. A user picks a row, types into a
    /// cell of a column that is not read-only, or picks an item of a drop-down column from a menu
    /// opened by clicking the cell.
    /// </summary>
    public class iGrid : UserControl
    {
        private readonly ContextMenuStrip dropDown = new ContextMenuStrip();
        private iGCell dropDownCell;
        private int curRow = -1;
        private bool syncing;

        public iGrid()
        {
            this.View = new GridView(this);
            this.View.Dock = DockStyle.Fill;
            this.View.AllowUserToAddRows = false;
            this.View.AllowUserToDeleteRows = false;
            this.View.AllowUserToResizeRows = false;
            this.View.RowHeadersVisible = false;
            this.View.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.View.MultiSelect = false;
            this.View.BackgroundColor = SystemColors.Window;
            this.View.CurrentCellChanged += this.OnViewCurrentCellChanged;
            this.View.CellValueChanged += this.OnViewCellValueChanged;
            this.View.CellFormatting += this.OnViewCellFormatting;
            this.View.CellParsing += this.OnViewCellParsing;
            this.View.CellClick += this.OnViewCellClick;
            this.View.CellDoubleClick += this.OnViewCellDoubleClick;
            this.View.CellPainting += this.OnViewCellPainting;
            this.Controls.Add(this.View);
            this.Cols = new iGColCollection(this);
            this.Rows = new iGRowCollection(this);
            this.Cells = new iGCellCollection(this);
        }

        /// <summary>Raised when the current row changes by the user's pick.</summary>
        public event EventHandler CurRowChanged;

        /// <summary>Raised after the user typed a cell's new text or picked a drop-down item.</summary>
        public event iGAfterCommitEditEventHandler AfterCommitEdit;

        /// <summary>Raised when the user double-clicks a cell.</summary>
        public event iGCellDoubleClickEventHandler CellDoubleClick;

        public iGColCollection Cols { get; }

        public iGRowCollection Rows { get; }

        public iGCellCollection Cells { get; }

        /// <summary>The current row, or null when there is none.</summary>
        public iGRow CurRow
        {
            get { return this.curRow >= 0 && this.curRow < this.Rows.Count ? this.Rows.Item(this.curRow) : null; }
        }

        internal DataGridView View { get; }

        /// <summary>Runs a change made from code without raising the user events.</summary>
        internal void Sync(Action change)
        {
            bool outer = !this.syncing;
            this.syncing = true;
            try
            {
                change();
            }
            finally
            {
                if (outer)
                {
                    this.syncing = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.dropDown.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Shows a cell's value and colours in the view.</summary>
        internal void Show(iGCell cell)
        {
            this.Sync(() =>
            {
                DataGridViewCell view = this.View.Rows[cell.Row.Index].Cells[cell.ColIndex];
                view.Value = cell.Value;
                view.Style.ForeColor = cell.ForeColor;
                view.Style.BackColor = cell.BackColor;
                // A coloured cell keeps its colour when its row is selected.
                view.Style.SelectionBackColor = cell.BackColor;
            });
        }

        /// <summary>
        /// After a change from code, puts the view's current cell back on the current row, or on
        /// none; the view itself may have moved it (rows added, columns hidden, handle created).
        /// </summary>
        internal void KeepCurRow()
        {
            this.Sync(() =>
            {
                if (this.curRow >= this.Rows.Count)
                {
                    this.curRow = -1;
                }
                DataGridViewCell current = this.View.CurrentCell;
                if (this.curRow < 0)
                {
                    if (current != null)
                    {
                        this.View.CurrentCell = null;
                    }
                    this.View.ClearSelection();
                }
                else if (current == null || current.RowIndex != this.curRow)
                {
                    DataGridViewColumn first = this.View.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                    this.View.CurrentCell = first == null ? null : this.View.Rows[this.curRow].Cells[first.Index];
                }
            });
        }

        private void OnViewCurrentCellChanged(object sender, EventArgs e)
        {
            int index = this.View.CurrentCell == null ? -1 : this.View.CurrentCell.RowIndex;
            if (this.syncing || index == this.curRow)
            {
                return;
            }
            this.curRow = index;
            if (this.CurRowChanged != null)
            {
                this.CurRowChanged(this, EventArgs.Empty);
            }
        }

        private void OnViewCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.syncing || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            iGCell cell = this.Cells[e.RowIndex, e.ColumnIndex];
            cell.Keep(this.View.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            this.RaiseAfterCommitEdit(e.RowIndex, e.ColumnIndex);
        }

        private void RaiseAfterCommitEdit(int row, int col)
        {
            if (this.AfterCommitEdit != null)
            {
                this.AfterCommitEdit(this, new iGAfterCommitEditEventArgs(row, col));
            }
        }

        private void OnViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value != null && !(e.Value is string))
            {
                e.Value = Convert.ToString(e.Value);
                e.FormattingApplied = true;
            }
        }

        private void OnViewCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Typed text is kept as the string the user typed.
            e.Value = e.Value == null ? null : e.Value.ToString();
            e.ParsingApplied = true;
        }

        private void OnViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            iGCellStyle style = this.Cols[e.ColumnIndex].CellStyle;
            if (!style.IsDropDown || style.ReadOnly == iGBool.True)
            {
                return;
            }
            this.dropDownCell = this.Cells[e.RowIndex, e.ColumnIndex];
            this.dropDown.Items.Clear();
            foreach (object item in style.DropDownControl.Items)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(Convert.ToString(item));
                menuItem.Tag = item;
                menuItem.Checked = Equals(item, this.dropDownCell.Value);
                menuItem.Click += this.OnDropDownItemClick;
                this.dropDown.Items.Add(menuItem);
            }
            Rectangle bounds = this.View.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            this.dropDown.Show(this.View, new Point(bounds.Left, bounds.Bottom));
        }

        private void OnDropDownItemClick(object sender, EventArgs e)
        {
            iGCell cell = this.dropDownCell;
            object item = ((ToolStripItem)sender).Tag;
            this.dropDownCell = null;
            if (cell == null || cell.Row.Index >= this.Rows.Count || this.Rows.Item(cell.Row.Index) != cell.Row
                || Equals(cell.Value, item))
            {
                return;
            }
            cell.Value = item;
            this.RaiseAfterCommitEdit(cell.Row.Index, cell.ColIndex);
        }

        private void OnViewCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && this.CellDoubleClick != null)
            {
                this.CellDoubleClick(this, new iGCellDoubleClickEventArgs(e.RowIndex, e.ColumnIndex));
            }
        }

        private void OnViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // A drop-down cell that can be changed shows a small arrow at its right.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            iGCellStyle style = this.Cols[e.ColumnIndex].CellStyle;
            if (!style.IsDropDown || style.ReadOnly == iGBool.True)
            {
                return;
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            int x = e.CellBounds.Right - 11;
            int y = e.CellBounds.Top + e.CellBounds.Height / 2 - 2;
            e.Graphics.FillPolygon(Brushes.DimGray, new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
            e.Handled = true;
        }
    }

    /// <summary>The inner view; the current cell it sets by itself is not the user's pick.</summary>
    internal class GridView : DataGridView
    {
        private readonly iGrid grid;

        internal GridView(iGrid grid)
        {
            this.grid = grid;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            this.grid.Sync(() => base.OnHandleCreated(e));
            this.grid.KeepCurRow();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            this.grid.Sync(() => base.OnBindingContextChanged(e));
            this.grid.KeepCurRow();
        }
    }

    public class iGAfterCommitEditEventArgs : EventArgs
    {
        internal iGAfterCommitEditEventArgs(int rowIndex, int colIndex)
        {
            this.RowIndex = rowIndex;
            this.ColIndex = colIndex;
        }

        public int RowIndex { get; }

        public int ColIndex { get; }
    }

    public class iGCellDoubleClickEventArgs : EventArgs
    {
        internal iGCellDoubleClickEventArgs(int rowIndex, int colIndex)
        {
            this.RowIndex = rowIndex;
            this.ColIndex = colIndex;
        }

        public int RowIndex { get; }

        public int ColIndex { get; }
    }
}
