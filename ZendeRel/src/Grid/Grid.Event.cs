namespace ZendeRel.Grid
{
    /// <summary>
    /// A change of a grid model: the whole model (no arguments), rows FirstRow..LastRow, or
    /// one column of them. Column is -1 where the whole row is meant.
    /// </summary>
    public class GridEventArgs : System.EventArgs
    {
        /// <summary>
        /// Whole model changed: FirstRow, LastRow and Column are all -1.
        /// </summary>
        public GridEventArgs()
            : this(-1, -1, -1, GridEventType.ModelChange)
        {
        }

        /// <summary>
        /// One row updated as a whole: FirstRow and LastRow are both row, and Column is -1.
        /// </summary>
        public GridEventArgs(int row)
            : this(row, row, -1, GridEventType.Update)
        {
        }

        public GridEventArgs(int firstRow, int lastRow, int column)
            : this(firstRow, lastRow, column, GridEventType.Update)
        {
        }

        /// <summary>
        /// A row range with no column, e.g. an Insert or Delete of rows firstRow..lastRow.
        /// </summary>
        public GridEventArgs(int firstRow, int lastRow, GridEventType type)
            : this(firstRow, lastRow, -1, type)
        {
        }

        GridEventArgs(int firstRow, int lastRow, int column, GridEventType type)
        {
            FirstRow = firstRow;
            LastRow = lastRow;
            Column = column;
            Type = type;
        }

        public int FirstRow { get; private set; }
        public int LastRow { get; private set; }
        public int Column { get; private set; }
        public GridEventType Type { get; private set; }
    }

    public enum GridLineStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
    }

    public enum GridEventType
    {
        ModelChange,        //whole model changed (setting to another model)
        Insert,
        Delete,
        Update
    }

    public delegate void GridEventHandler(object sender, GridEventArgs e);
}
