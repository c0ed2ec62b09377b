/*
 * Lays out, paints and routes input for a scrolling grid whose data comes from an IGridModel.
 * GridView sums the sizes from its two GridSizeManagers into ViewSize, paints every row that meets
 * the clip with the Cell that CellManager returns for each location's cell type, and hands cells
 * an Info describing one location in client coordinates. GridSelectionModel wraps a
 * ListSelectionModel of rows and adds the chosen column; its SelectionChanged repaints the grid.
 * Mouse state lives in three fields, the hovered cell, the captured cell and the column being
 * resized, with None or -1 meaning none.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZendeRel.Cells;
using ZendeRel.Controls;

namespace ZendeRel.Grid
{
    public struct CellLocation
    {
        public static readonly CellLocation None = new CellLocation(-1, -1);

        /// <summary>
        /// Chains to this() because a struct constructor must have every field assigned before the
        /// auto-property setters can run.
        /// </summary>
        public CellLocation(int row, int column)
            : this()
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }

        public static bool operator ==(CellLocation a, CellLocation b)
        {
            return a.Row == b.Row && a.Column == b.Column;
        }

        public static bool operator !=(CellLocation a, CellLocation b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is CellLocation && this == (CellLocation)obj;
        }

        public override int GetHashCode()
        {
            // Equal locations give equal hashes, e.g. (2, 3) gives 65; distinct ones can collide,
            // such as (0, 31) and (1, 0), which Equals still tells apart.
            return Row * 31 + Column;
        }
    }

    public class GridSelectionEventArgs : EventArgs
    {
        public GridSelectionEventArgs(int minRow, int maxRow)
        {
            MinRow = minRow;
            MaxRow = maxRow;
        }

        /// <summary>The first and last row whose selection changed.</summary>
        public int MinRow { get; private set; }
        public int MaxRow { get; private set; }
    }

    /// <summary>
    /// The selected rows of a grid, held by a ListSelectionModel, and the column of the
    /// selected cell in Single mode.
    /// </summary>
    public class GridSelectionModel
    {
        /// <summary>
        /// Holds the row selection; its events are passed on through rows_SelectionChanged.
        /// </summary>
        readonly ListSelectionModel rows = new ListSelectionModel();
        GridSelectionMode mode;
        /// <summary>
        /// Column of the latest SelectTo or ExtendTo, -1 before any; only Single mode checks it in
        /// IsSelected.
        /// </summary>
        int column = -1;

        public GridSelectionModel()
        {
            rows.SelectionChanged += rows_SelectionChanged;
        }

        public GridSelectionMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                // Multiple maps to Multiple, Continuous to Range, and any other mode to Single.
                rows.SelectionMode = value == GridSelectionMode.Multiple ? ListSelectionMode.Multiple
                    : value == GridSelectionMode.Continuous ? ListSelectionMode.Range : ListSelectionMode.Single;
            }
        }

        public event EventHandler<GridSelectionEventArgs> SelectionChanged;

        /// <summary>
        /// Math.Min and Math.Max order the two indexes so MinRow never exceeds MaxRow.
        /// </summary>
        void rows_SelectionChanged(object sender, ListSelectionChangedEventArgs e)
        {
            // The drop of the old selection that comes right before the new one is not reported.
            if (!e.IsAdjusting && SelectionChanged != null)
                SelectionChanged(this, new GridSelectionEventArgs(Math.Min(e.FirstIndex, e.LastIndex), Math.Max(e.FirstIndex, e.LastIndex)));
        }

        public bool IsEmpty
        {
            get { return rows.IsEmpty; }
        }

        public int MinRow
        {
            get { return rows.MinIndex; }
        }

        public int MaxRow
        {
            get { return rows.MaxIndex; }
        }

        /// <summary>The cell most recently selected.</summary>
        public CellLocation Lead
        {
            // Pairs the list's lead row with the remembered column; a lead below 0 yields None.
            get { return rows.Lead < 0 ? CellLocation.None : new CellLocation(rows.Lead, column); }
        }

        public bool IsSelected(int row, int col)
        {
            // In Single mode only the chosen column of the selected row counts; other modes select
            // whole rows.
            return rows.IsSelected(row) && (mode != GridSelectionMode.Single || col == column);
        }

        /// <summary>Selects this cell, or its row, alone.</summary>
        public void SelectTo(CellLocation location)
        {
            // Only Multiple mode clears explicitly; wrapping the clear in IsAdjusting makes
            // rows_SelectionChanged drop its notice, so listeners see just the new selection.
            if (rows.SelectionMode == ListSelectionMode.Multiple)
            {
                rows.IsAdjusting = true;
                rows.Clear();
                rows.IsAdjusting = false;
            }
            // The column is set before the row so any event raised by setting the anchor already
            // sees the new column.
            column = location.Column;
            rows.Anchor = location.Row;
        }

        /// <summary>Extends the selection from its anchor to this row.</summary>
        public void ExtendTo(CellLocation location)
        {
            column = location.Column;
            // The column follows the new lead so Lead reports this cell.
            rows.Lead = location.Row;
        }

        /// <summary>Adds a row; a mode that holds one row replaces it.</summary>
        public void AddRow(int row)
        {
            rows.Anchor = row;
        }

        public void Clear()
        {
            rows.Clear();
        }
    }

    /// <summary>
    /// A grid over an IGridModel. Cells are drawn by the Cell that CellManager holds for the
    /// model's cell type; column widths and row heights come from GridSizeManagers, where
    /// weighted columns share the width left over.
    /// </summary>
    public class GridView : ScrollView
    {
        /// <summary>
        /// Pixel width of the row-header strip and height of the column-header strip when shown;
        /// Left0 and Top0 drop them to 0 when hidden.
        /// </summary>
        const int HeaderWidth = 24;
        const int HeaderHeight = 20;
        readonly GridSizeManager columnWidth = new GridSizeManager(4, 10000, 80);
        readonly GridSizeManager rowHeight = new GridSizeManager(4, 10000, 20);
        readonly CellManager<object, Cell> cellManager = new CellManager<object, Cell>();
        readonly GridSelectionModel selection = new GridSelectionModel();
        /// <summary>
        /// Brushes handed to every cell during painting; released in Dispose.
        /// </summary>
        readonly DrawCache drawCache = new DrawCache();
        readonly Cell headerCell = new RowHeaderCell();
        readonly Cell cornerCell = new CornerHeaderCell();
        EditorManager editorManager;
        IGridModel model;
        bool showRowGrid = true;
        bool showColumnGrid = true;
        bool showRowHeader = true;
        bool showColumnHeader = true;
        Color clientBackColor = SystemColors.Window;
        Color gridColor = SystemColors.ControlLight;
        Color selectedBackground = SystemColors.Highlight;
        /// <summary>
        /// Cell under the mouse, for enter and leave calls and hover painting.
        /// </summary>
        CellLocation hover = CellLocation.None;
        /// <summary>
        /// Cell that took the mouse through Info.IsCapture; it gets the next OnMouseUp wherever the
        /// button is released.
        /// </summary>
        CellLocation capture = CellLocation.None;
        /// <summary>
        /// Column whose border is being dragged, or -1 when no resize is in progress.
        /// </summary>
        int resizing = -1;

        public GridView()
        {
            cellManager.DefaultValue = new StringCell();
            selection.SelectionChanged += delegate { Invalidate(); };
        }

        public CellManager<object, Cell> CellManager
        {
            get { return cellManager; }
        }

        public GridSelectionModel Selection
        {
            get { return selection; }
        }

        public EditorManager EditorManager
        {
            get { return editorManager ?? (editorManager = new EditorManager(this)); }
        }

        public GridSizeManager ColumnWidth
        {
            get { return columnWidth; }
        }

        public GridSizeManager RowHeight
        {
            get { return rowHeight; }
        }

        public IGridModel GridModel
        {
            get { return model; }
            set
            {
                // Detaching from the old model first means a replaced model no longer triggers
                // layouts, and setting the same model again leaves one subscription.
                if (model != null)
                    model.GridChanged -= model_GridChanged;
                model = value;
                if (model != null)
                    model.GridChanged += model_GridChanged;
                UpdateLayout();
            }
        }

        void model_GridChanged(object sender, GridEventArgs e)
        {
            UpdateLayout();
        }

        public bool ShowRowGrid { get { return showRowGrid; } set { showRowGrid = value; Invalidate(); } }
        public bool ShowColumnGrid { get { return showColumnGrid; } set { showColumnGrid = value; Invalidate(); } }
        public bool ShowRowHeader { get { return showRowHeader; } set { showRowHeader = value; UpdateLayout(); } }
        public bool ShowColumnHeader { get { return showColumnHeader; } set { showColumnHeader = value; UpdateLayout(); } }
        public Color ClientBackColor { get { return clientBackColor; } set { clientBackColor = value; Invalidate(); } }
        public Color GridColor { get { return gridColor; } set { gridColor = value; Invalidate(); } }
        public Color SelectedBackground { get { return selectedBackground; } set { selectedBackground = value; Invalidate(); } }

        /// <summary>Where a column border may be dragged to resize the column.</summary>
        public ResizeMode ResizeColumnMode { get; set; }

        int NumRows { get { return model == null ? 0 : model.NumRows; } }
        int NumColumns { get { return model == null ? 0 : model.NumColumns; } }
        int Left0 { get { return showRowHeader ? HeaderWidth : 0; } }
        int Top0 { get { return showColumnHeader ? HeaderHeight : 0; } }

        /// <summary>Fits the columns to the width and the view to the cells.</summary>
        public void UpdateLayout()
        {
            Fit();
            Invalidate();
        }

        void Fit()
        {
            // Columns are sized to the client width left of the row header, never negative;
            // ViewSize is the headers plus both sums, e.g. three 80-pixel columns with the row
            // header give a width of 24 + 240 = 264.
            columnWidth.Resize(NumColumns, Math.Max(0, ClientSize.Width - Left0));
            rowHeight.Count = NumRows;
            ViewSize = new Size(Left0 + (int)columnWidth.Sizes.SumTo(NumColumns), Top0 + (int)rowHeight.Sizes.SumTo(NumRows));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateLayout();
        }

        /// <summary>The cell's rectangle in view coordinates; row or column -1 is the header.</summary>
        public Rectangle GetCellRect(int row, int col)
        {
            // X is the header width plus the widths of the columns before col, e.g. col 2 with
            // 80-pixel columns starts at 24 + 160 = 184; a header (-1) sits at 0 and is Left0 or
            // Top0 wide.
            int x = col < 0 ? 0 : Left0 + (int)columnWidth.Sizes.SumTo(col);
            int y = row < 0 ? 0 : Top0 + (int)rowHeight.Sizes.SumTo(row);
            return new Rectangle(x, y, col < 0 ? Left0 : (int)columnWidth.Sizes[col], row < 0 ? Top0 : (int)rowHeight.Sizes[row]);
        }

        /// <summary>The cell under a point in client coordinates, or CellLocation.None.</summary>
        public CellLocation HitTest(Point client)
        {
            Point p = ToView(client);
            if (p.X < Left0 || p.Y < Top0)
                return CellLocation.None;
            int col = columnWidth.Sizes.GetIndexAt(p.X - Left0);
            int row = rowHeight.Sizes.GetIndexAt(p.Y - Top0);
            // Indexes past the last row or column, as below or right of the data, give None.
            return row < NumRows && col < NumColumns ? new CellLocation(row, col) : CellLocation.None;
        }

        Cell CellAt(CellLocation l)
        {
            // Needs a model; callers test the result for null before using it.
            return cellManager[model.GetCellType(l.Row, l.Column)];
        }

        public bool IsEditable(ICellInfo info)
        {
            // Only an Info created by this grid qualifies; any other ICellInfo is not editable
            // here.
            Info i = info as Info;
            return i != null && i.Grid == this && model.IsEditable(i.Location.Row, i.Location.Column);
        }

        Info GetInfo(CellLocation l)
        {
            // Cells receive their rectangle in client coordinates, already shifted by the scroll
            // position.
            return new Info(this, l, ToControl(GetCellRect(l.Row, l.Column)));
        }

        protected override void PaintView(Graphics g, Rectangle viewClip)
        {
            // Cells draw in client coordinates, which their invalidation uses as well.
            g.ResetTransform();
            // Re-fitting here keeps the sizes used below in step with the current model and width
            // even without a GridChanged.
            Fit();
            g.FillRectangle(drawCache.GetBrush(clientBackColor), ClientRectangle);
            Point mouse = PointToClient(MousePosition);
            for (int r = showColumnHeader ? -1 : 0; r < NumRows; r++)
            {
                Rectangle rowRect = GetCellRect(r, 0);
                // Rows wholly outside the invalid area are skipped; rowRect and viewClip are both
                // in view coordinates. Columns are not culled.
                if (rowRect.Bottom < viewClip.Top || rowRect.Top > viewClip.Bottom)
                    continue;
                for (int c = showRowHeader ? -1 : 0; c < NumColumns; c++)
                {
                    Info info = GetInfo(new CellLocation(r, c));
                    // (-1, -1) is the corner, any other location with a -1 is a header, and data
                    // cells use the Cell that CellManager returns for their model type.
                    Cell cell = r < 0 && c < 0 ? cornerCell : r < 0 || c < 0 ? headerCell : CellAt(info.Location);
                    if (cell == null)
                        continue;
                    cell.Render(new CellPaintEventArgs(info, g, drawCache, mouse));
                    // The column name is written over the header cell's own rendering.
                    if (r < 0 && c >= 0)
                        TextRenderer.DrawText(g, model.GetColumnName(c), Font, info.ClientCellRect, ForeColor);
                }
            }
            using (Pen pen = new Pen(gridColor))
            {
                // Grid lines span the whole view, converted to client coordinates, and are drawn
                // at Right - 1 and Bottom - 1 so each lies inside its own cell.
                Rectangle all = ToControl(new Rectangle(Point.Empty, ViewSize));
                for (int r = 0; showRowGrid && r < NumRows; r++)
                {
                    int y = ToControl(GetCellRect(r, 0)).Bottom - 1;
                    g.DrawLine(pen, all.Left, y, all.Right, y);
                }
                for (int c = 0; showColumnGrid && c < NumColumns; c++)
                {
                    int x = ToControl(GetCellRect(0, c)).Right - 1;
                    g.DrawLine(pen, x, all.Top, x, all.Bottom);
                }
            }
        }

        /// <summary>The column whose right border is under the point, if resizing may start there.</summary>
        int BorderAt(Point client)
        {
            Point p = ToView(client);
            bool inHeader = p.Y < Top0;
            // Inside the column header the ResizeWithHeader flag decides, elsewhere
            // ResizeWithGrid; with neither set for that area no border is active.
            if ((ResizeColumnMode & (inHeader ? ResizeMode.ResizeWithHeader : ResizeMode.ResizeWithGrid)) == 0)
                return -1;
            // A border counts within 2 pixels of a column's right edge in view coordinates; the
            // first match from the left wins.
            for (int c = 0; c < NumColumns; c++)
                if (Math.Abs(GetCellRect(0, c).Right - p.X) <= 2)
                    return c;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left || model == null)
                return;
            // A press on a column border starts a resize and does not change the selection.
            resizing = BorderAt(e.Location);
            if (resizing >= 0)
                return;
            CellLocation l = HitTest(e.Location);
            if (l == CellLocation.None)
                return;
            bool many = selection.Mode == GridSelectionMode.Multiple || selection.Mode == GridSelectionMode.Continuous;
            // Shift extends in Multiple and Continuous modes, Ctrl adds a row only in Multiple
            // mode, and any other press selects just this cell.
            if (many && (ModifierKeys & Keys.Shift) != 0)
                selection.ExtendTo(l);
            else if (selection.Mode == GridSelectionMode.Multiple && (ModifierKeys & Keys.Control) != 0)
                selection.AddRow(l.Row);
            else
                selection.SelectTo(l);
            Cell cell = CellAt(l);
            // The cell sees the press after the selection has moved to it, and may take capture
            // through Info.IsCapture.
            if (cell != null)
                cell.OnMouseDown(new CellMouseEventArgs(GetInfo(l), e, e.Location));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (model == null)
                return;
            if (resizing >= 0)
            {
                // The new width is the mouse's view X minus the column's left edge, e.g. left 104
                // and mouse at 150 give 46; UpdateLayout then refits and repaints.
                columnWidth.Sizes[resizing] = ToView(e.Location).X - GetCellRect(0, resizing).X;
                UpdateLayout();
                return;
            }
            Cursor = BorderAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
            CellLocation l = HitTest(e.Location);
            if (l != hover)
            {
                // Leave goes to the old cell before enter goes to the new one; the row check skips
                // a cell the model has since dropped.
                CellLocation old = hover;
                hover = l;
                if (old != CellLocation.None && old.Row < NumRows && CellAt(old) != null)
                    CellAt(old).OnMouseLeave(new CellMouseEventArgs(GetInfo(old), e, e.Location));
                if (l != CellLocation.None && CellAt(l) != null)
                    CellAt(l).OnMouseEnter(new CellMouseEventArgs(GetInfo(l), e, e.Location));
            }
            if (l != CellLocation.None && CellAt(l) != null)
                CellAt(l).OnMouseMove(new CellMouseEventArgs(GetInfo(l), e, e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hover != CellLocation.None && hover.Row < NumRows && CellAt(hover) != null)
            {
                CellLocation old = hover;
                hover = CellLocation.None;
                // No real mouse event exists here, so the leave carries no buttons and a position
                // of (-1, -1).
                CellAt(old).OnMouseLeave(new CellMouseEventArgs(GetInfo(old), new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0), new PointF(-1, -1)));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            resizing = -1;
            // The captured cell gets the release even if the mouse left it; capture then ends for
            // every cell.
            if (capture != CellLocation.None && model != null && capture.Row < NumRows && CellAt(capture) != null)
                CellAt(capture).OnMouseUp(new CellMouseEventArgs(GetInfo(capture), e, e.Location));
            capture = CellLocation.None;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            CellLocation l = model == null ? CellLocation.None : HitTest(e.Location);
            if (l != CellLocation.None && CellAt(l) != null)
                CellAt(l).OnMouseDoubleClick(new CellMouseEventArgs(GetInfo(l), e, e.Location));
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            CellLocation l = selection.Lead;
            // Keys are handled only with a model, a lead inside the rows and no editor at work;
            // otherwise they go straight to base.
            if (model != null && l != CellLocation.None && l.Row < NumRows && !(editorManager != null && editorManager.IsEditing))
            {
                if (IsKeyNavigate && (keyData == Keys.Up || keyData == Keys.Down))
                {
                    // The row moves one step and is clamped, so Up on row 0 reselects row 0 and
                    // still reports the key handled; a column of -1 becomes 0.
                    int row = Math.Max(0, Math.Min(NumRows - 1, l.Row + (keyData == Keys.Up ? -1 : 1)));
                    selection.SelectTo(new CellLocation(row, Math.Max(0, l.Column)));
                    ScrollToVisible(GetCellRect(row, Math.Max(0, l.Column)));
                    return true;
                }
                // Any other key is offered to the lead cell; a true result stops further
                // processing.
                Cell cell = l.Column >= 0 ? CellAt(l) : null;
                if (cell != null && cell.ProcessDialogKey(new CellKeyEventArgs(GetInfo(l), keyData)))
                    return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                drawCache.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>One cell of this grid as its Cell sees it.</summary>
        class Info : ICellInfo
        {
            public readonly GridView Grid;
            public readonly CellLocation Location;
            readonly Rectangle rect;

            public Info(GridView grid, CellLocation location, Rectangle rect)
            {
                Grid = grid;
                Location = location;
                this.rect = rect;
            }

            bool IsCell
            {
                // False for header rows and columns, which have no model value.
                get { return Location.Row >= 0 && Location.Column >= 0; }
            }

            public object Value
            {
                get { return IsCell ? Grid.model[Location.Row, Location.Column] : null; }
                set
                {
                    // Writes to headers or to cells the model calls not editable are ignored.
                    if (IsCell && Grid.model.IsEditable(Location.Row, Location.Column))
                        Grid.model[Location.Row, Location.Column] = value;
                }
            }

            public Control HostControl { get { return Grid; } }
            public Rectangle ClientCellRect { get { return rect; } }
            public bool IsSelected { get { return IsCell && Grid.selection.IsSelected(Location.Row, Location.Column); } }
            /// <summary>
            /// A data cell is hovered when under the mouse; a column header when its column holds
            /// the hovered cell; a row header when its row does.
            /// </summary>
            public bool IsMouseHover { get { return Grid.hover == Location || (Location.Row < 0 && Location.Column == Grid.hover.Column) || (Location.Column < 0 && Location.Row == Grid.hover.Row && Grid.hover.Row >= 0); } }

            public bool IsCapture
            {
                get { return Grid.capture == Location; }
                set
                {
                    // Clearing releases capture only if this location holds it, so one cell cannot
                    // end another's capture.
                    if (value)
                        Grid.capture = Location;
                    else if (Grid.capture == Location)
                        Grid.capture = CellLocation.None;
                }
            }
        }
    }
}
