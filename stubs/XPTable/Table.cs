// Stand-in for XPTable: a small editable table (Table, ColumnModel, TableModel, Row, Cell) shown through a WinForms ListView.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Events;

namespace XPTable.Editors
{
    internal static class Placeholder { }
}

namespace XPTable.Events
{
    public class CellEventArgs : EventArgs
    {
        internal CellEventArgs(XPTable.Models.Cell cell, int row, int column) { Cell = cell; Row = row; Column = column; }
        internal XPTable.Models.Cell Cell { get; private set; }
        internal int Row { get; private set; }
        internal int Column { get; private set; }
    }
}

namespace XPTable.Models
{
    public class Cell
    {
        public string Text { get; set; }
    }

    public class CellCollection : CollectionBase
    {
        public Cell this[int index] { get { return (Cell)List[index]; } }
        internal void Add(Cell cell) { List.Add(cell); }
    }

    public class Row
    {
        private readonly CellCollection cells = new CellCollection();

        public Row(string[] items)
        {
            foreach (string s in items)
                cells.Add(new Cell { Text = s });
        }

        public CellCollection Cells { get { return cells; } }
    }

    public class RowCollection : CollectionBase
    {
        internal event EventHandler Changed;
        public int Add(Row row) { return List.Add(row); }
        public void Insert(int index, Row row) { List.Insert(index, row); }
        internal Row this[int index] { get { return (Row)List[index]; } }
        private void Notify() { if (Changed != null) Changed(this, EventArgs.Empty); }
        protected override void OnInsertComplete(int index, object value) { Notify(); }
        protected override void OnRemoveComplete(int index, object value) { Notify(); }
        protected override void OnClearComplete() { Notify(); }
    }

    public class TableModel
    {
        private readonly RowCollection rows = new RowCollection();
        public RowCollection Rows { get { return rows; } }
    }

    public class Column
    {
        private int width = 60;
        internal event EventHandler Changed;

        public int Width
        {
            get { return width; }
            set { width = value; if (Changed != null) Changed(this, EventArgs.Empty); }
        }
    }

    public class TextColumn : Column { }

    public class ColumnCollection : CollectionBase
    {
        internal event EventHandler Changed;
        public int Add(Column column)
        {
            column.Changed += delegate { Notify(); };
            return List.Add(column);
        }
        public Column this[int index] { get { return (Column)List[index]; } }
        private void Notify() { if (Changed != null) Changed(this, EventArgs.Empty); }
        protected override void OnInsertComplete(int index, object value) { Notify(); }
        protected override void OnRemoveComplete(int index, object value) { Notify(); }
    }

    public class ColumnModel
    {
        private readonly ColumnCollection columns = new ColumnCollection();
        public ColumnCollection Columns { get { return columns; } }
    }

    public class Table : Control, ISupportInitialize
    {
        private readonly ListView list = new ListView();
        private ColumnModel columnModel;
        private TableModel tableModel;
        private int updating;
        private Color alternatingRowColor = Color.Empty;

        public Table()
        {
            list.View = View.Details;
            list.FullRowSelect = true;
            list.HideSelection = false;
            list.LabelEdit = true;
            list.Dock = DockStyle.Fill;
            list.AfterLabelEdit += List_AfterLabelEdit;
            Controls.Add(list);
        }

        public Color AlternatingRowColor { get { return alternatingRowColor; } set { alternatingRowColor = value; Rebuild(); } }
        /// <summary>
        /// Only stored; nothing here reads it, so users can resize the list's columns either way,
        /// unlike XPTable, where it decides whether they may.
        /// </summary>
        public bool ColumnResizing { get; set; }
        public ColumnHeaderStyle HeaderStyle { get { return list.HeaderStyle; } set { list.HeaderStyle = value; } }
        public int BorderWidth { get { return (list.Width - list.ClientSize.Width) / 2; } }

        public ColumnModel ColumnModel
        {
            get { return columnModel; }
            set { columnModel = value; if (value != null) value.Columns.Changed += delegate { Rebuild(); }; Rebuild(); }
        }

        public TableModel TableModel
        {
            get { return tableModel; }
            set { tableModel = value; if (value != null) value.Rows.Changed += delegate { Rebuild(); }; Rebuild(); }
        }

        public int[] SelectedIndicies
        {
            get
            {
                int[] result = new int[list.SelectedIndices.Count];
                list.SelectedIndices.CopyTo(result, 0);
                return result;
            }
        }

        public override Color BackColor { get { return list.BackColor; } set { list.BackColor = value; } }

        public void BeginUpdate() { updating++; }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
                Rebuild();
        }

        /// <summary>
        /// The column argument is ignored: the stub can only start editing a row's first cell
        /// through the list's label editing, whereas XPTable's EditCell edits the cell at the given
        /// row and column.
        /// </summary>
        public void EditCell(int row, int column)
        {
            if (row < list.Items.Count)
            {
                list.Focus();
                list.Items[row].Selected = true;
                list.Items[row].BeginEdit();
            }
        }

        protected virtual void OnCellPropertyChanged(CellEventArgs e) { }

        void ISupportInitialize.BeginInit() { BeginUpdate(); }
        void ISupportInitialize.EndInit() { EndUpdate(); }

        private void List_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null || tableModel == null || e.Item >= tableModel.Rows.Count)
                return;
            Cell cell = tableModel.Rows[e.Item].Cells[0];
            cell.Text = e.Label;
            OnCellPropertyChanged(new CellEventArgs(cell, e.Item, 0));
        }

        private void Rebuild()
        {
            if (updating > 0)
                return;
            list.BeginUpdate();
            list.Columns.Clear();
            list.Items.Clear();
            if (columnModel != null)
                foreach (Column c in columnModel.Columns)
                    list.Columns.Add("", c.Width);
            if (tableModel != null)
            {
                foreach (Row row in tableModel.Rows)
                {
                    ListViewItem item = new ListViewItem(row.Cells.Count > 0 ? row.Cells[0].Text : "");
                    for (int i = 1; i < row.Cells.Count; i++)
                        item.SubItems.Add(row.Cells[i].Text);
                    if (!alternatingRowColor.IsEmpty && list.Items.Count % 2 == 1)
                        item.BackColor = alternatingRowColor;
                    list.Items.Add(item);
                }
            }
            list.EndUpdate();
        }
    }
}
