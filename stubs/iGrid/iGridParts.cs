// Stand-in for the iGrid grid control's columns, rows and cells (TenTec.Windows.iGridLib): only the members HObO calls.
namespace TenTec.Windows.iGridLib
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public enum iGBool
    {
        NotSet,
        True,
        False
    }

    public enum iGCellType
    {
        Text,
        DropDownList
    }

    /// <summary>The items a drop-down column offers; a pick puts the item itself in the cell.</summary>
    public class iGDropDownList
    {
        public List<object> Items { get; } = new List<object>();
    }

    /// <summary>How the cells of a column behave.</summary>
    public class iGCellStyle
    {
        private readonly iGCol col;
        private iGBool readOnly;
        private iGCellType type;

        internal iGCellStyle(iGCol col)
        {
            this.col = col;
        }

        public iGBool ReadOnly
        {
            get { return this.readOnly; }
            set
            {
                this.readOnly = value;
                this.col.Apply();
            }
        }

        public iGCellType Type
        {
            get { return this.type; }
            set
            {
                this.type = value;
                this.col.Apply();
            }
        }

        public iGDropDownList DropDownControl { get; set; }

        internal bool IsDropDown
        {
            get { return this.type == iGCellType.DropDownList && this.DropDownControl != null; }
        }
    }

    public class iGCol
    {
        private readonly DataGridViewColumn view;

        private readonly iGrid grid;

        internal iGCol(iGrid grid, string key, DataGridViewColumn view)
        {
            this.grid = grid;
            this.Key = key;
            this.view = view;
            this.CellStyle = new iGCellStyle(this);
        }

        public bool Visible
        {
            get { return this.view.Visible; }
            set
            {
                this.grid.Sync(() => this.view.Visible = value);
                this.grid.KeepCurRow();
            }
        }

        public iGCellStyle CellStyle { get; }

        internal string Key { get; }

        internal void Apply()
        {
            // Drop-down cells are changed through the grid's menu, never by typing.
            this.view.ReadOnly = this.CellStyle.ReadOnly == iGBool.True || this.CellStyle.Type == iGCellType.DropDownList;
        }
    }

    public class iGColCollection
    {
        private readonly iGrid grid;
        private readonly List<iGCol> items = new List<iGCol>();

        internal iGColCollection(iGrid grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public iGCol this[int index]
        {
            get { return this.items[index]; }
        }

        /// <summary>The column with this key.</summary>
        public iGCol this[string key]
        {
            get
            {
                iGCol col = this.items.Find(c => c.Key == key);
                if (col == null)
                {
                    throw new ArgumentException("No column with the key '" + key + "'.", "key");
                }
                return col;
            }
        }

        public iGCol Add(string key)
        {
            return this.Add(key, key);
        }

        /// <summary>Adds a column with the key and header text; rows already there get an empty cell.</summary>
        public iGCol Add(string key, string text)
        {
            DataGridViewTextBoxColumn view = new DataGridViewTextBoxColumn();
            view.Name = key;
            view.HeaderText = text;
            view.ValueType = typeof(object);
            view.SortMode = DataGridViewColumnSortMode.NotSortable;
            iGCol col = new iGCol(this.grid, key, view);
            this.grid.Sync(() => this.grid.View.Columns.Add(view));
            this.items.Add(col);
            for (int i = 0; i < this.grid.Rows.Count; i++)
            {
                this.grid.Rows.Item(i).AddCell();
            }
            this.grid.KeepCurRow();
            return col;
        }

        /// <summary>Removes every column, and so every row.</summary>
        public void Clear()
        {
            this.grid.Rows.Clear();
            this.grid.Sync(() => this.grid.View.Columns.Clear());
            this.items.Clear();
        }

        /// <summary>Fits each column's width to its header and cells.</summary>
        public void AutoWidth()
        {
            this.grid.View.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }
    }

    public class iGRow
    {
        private readonly iGrid grid;
        private readonly List<iGCell> cells = new List<iGCell>();

        internal iGRow(iGrid grid, int index)
        {
            this.grid = grid;
            this.Index = index;
            this.Cells = new iGRowCellCollection(this);
        }

        public int Index { get; }

        public iGRowCellCollection Cells { get; }

        internal iGCell Cell(int col)
        {
            return this.cells[col];
        }

        internal void AddCell()
        {
            this.cells.Add(new iGCell(this.grid, this, this.cells.Count));
        }
    }

    public class iGRowCellCollection
    {
        private readonly iGRow row;

        internal iGRowCellCollection(iGRow row)
        {
            this.row = row;
        }

        public iGCell this[int colIndex]
        {
            get { return this.row.Cell(colIndex); }
        }
    }

    public class iGRowCollection
    {
        private readonly iGrid grid;
        private readonly List<iGRow> items = new List<iGRow>();

        internal iGRowCollection(iGrid grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>Adds a row of empty cells at the end; the current row stays as it was.</summary>
        public iGRow Add()
        {
            iGRow row = new iGRow(this.grid, this.items.Count);
            for (int i = 0; i < this.grid.Cols.Count; i++)
            {
                row.AddCell();
            }
            this.grid.Sync(() => this.grid.View.Rows.Add());
            this.items.Add(row);
            this.grid.KeepCurRow();
            return row;
        }

        public void Clear()
        {
            this.grid.Sync(() => this.grid.View.Rows.Clear());
            this.items.Clear();
            this.grid.KeepCurRow();
        }

        internal iGRow Item(int index)
        {
            return this.items[index];
        }
    }

    /// <summary>The cells of the grid by row and column index.</summary>
    public class iGCellCollection
    {
        private readonly iGrid grid;

        internal iGCellCollection(iGrid grid)
        {
            this.grid = grid;
        }

        public iGCell this[int rowIndex, int colIndex]
        {
            get { return this.grid.Rows.Item(rowIndex).Cells[colIndex]; }
        }
    }

    /// <summary>One cell: the object it holds and its colours.</summary>
    public class iGCell
    {
        private readonly iGrid grid;
        private object value;
        private Color foreColor;
        private Color backColor;

        internal iGCell(iGrid grid, iGRow row, int colIndex)
        {
            this.grid = grid;
            this.Row = row;
            this.ColIndex = colIndex;
        }

        public object Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                this.grid.Show(this);
            }
        }

        public Color ForeColor
        {
            get { return this.foreColor; }
            set
            {
                this.foreColor = value;
                this.grid.Show(this);
            }
        }

        public Color BackColor
        {
            get { return this.backColor; }
            set
            {
                this.backColor = value;
                this.grid.Show(this);
            }
        }

        internal iGRow Row { get; }

        internal int ColIndex { get; }

        /// <summary>Takes the value the user committed in the view.</summary>
        internal void Keep(object committed)
        {
            this.value = committed;
        }
    }
}
