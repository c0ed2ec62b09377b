using System.Drawing;
using System.Windows.Forms;
using ZendeRel.Controls;
using ZendeRel.Grid;

namespace ZendeRel.Cells
{
    /// <summary>What a cell is told about the place it is drawn or used in.</summary>
    public interface ICellInfo
    {
        /// <summary>The model's value; setting it writes the model where the cell is editable.</summary>
        object Value { get; set; }
        Control HostControl { get; }
        /// <summary>The cell's rectangle in the host's client coordinates.</summary>
        Rectangle ClientCellRect { get; }
        bool IsSelected { get; }
        bool IsMouseHover { get; }
        /// <summary>Whether this cell holds the mouse, from a press on it until the release.</summary>
        bool IsCapture { get; set; }
    }

    /// <summary>
    /// Draws one kind of grid cell and handles the mouse on it. One instance serves every
    /// cell of its kind.
    /// </summary>
    public class Cell
    {
        public virtual void Render(CellPaintEventArgs e)
        {
            RenderBackground(e);
        }

        /// <summary>Fills a selected cell with the host's selection colour.</summary>
        public virtual void RenderBackground(CellPaintEventArgs e)
        {
            if (!e.CellInfo.IsSelected)
                return;
            GridView grid = e.CellInfo.HostControl as GridView;
            Color c = grid != null ? grid.SelectedBackground : SystemColors.Highlight;
            e.Graphics.FillRectangle(e.DrawCache.GetBrush(c), e.CellInfo.ClientCellRect);
        }

        public virtual void OnMouseMove(CellMouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(CellMouseEventArgs e)
        {
        }

        public virtual void OnMouseLeave(CellMouseEventArgs e)
        {
        }

        public virtual void OnMouseDown(CellMouseEventArgs e)
        {
            e.CellInfo.IsCapture = true;
        }

        public virtual void OnMouseUp(CellMouseEventArgs e)
        {
            e.CellInfo.IsCapture = false;
        }

        public virtual void OnMouseDoubleClick(CellMouseEventArgs e)
        {
        }

        /// <summary>Returns true when the cell used the key.</summary>
        public virtual bool ProcessDialogKey(CellKeyEventArgs e)
        {
            return false;
        }

        public void InvalidateCell(CellEventArgs e)
        {
            e.CellInfo.HostControl.Invalidate(e.CellInfo.ClientCellRect);
        }
    }

    /// <summary>
    /// Shows the value as text and edits it in a text box through the grid's EditorManager:
    /// double-click, F2 or Return start editing, the text box's Return or leaving it commits.
    /// </summary>
    public class StringCell : Cell, IEditor
    {
        StringAlignment horizontalAlignment = StringAlignment.Near;
        TextBox textBox;
        ICellInfo editing;
        EditorManager manager;

        public virtual StringAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }

        public EditorType EditorType { get; set; }

        public virtual Control EditingControl
        {
            get
            {
                if (textBox == null)
                {
                    textBox = new TextBox();
                    textBox.KeyDown += textBox_KeyDown;
                }
                return textBox;
            }
        }

        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                StopEditing();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                CancelEditing();
            }
        }

        public virtual object EditingControlValue
        {
            get { return EditingControl.Text; }
            set { EditingControl.Text = "" + value; }
        }

        public override void Render(CellPaintEventArgs e)
        {
            base.Render(e);
            Control host = e.CellInfo.HostControl;
            using (StringFormat f = new StringFormat())
            {
                f.Alignment = HorizontalAlignment;
                f.LineAlignment = StringAlignment.Center;
                Color c = e.CellInfo.IsSelected ? SystemColors.HighlightText : host.ForeColor;
                e.Graphics.DrawString("" + e.Value, host.Font, e.DrawCache.GetBrush(c), e.CellInfo.ClientCellRect, f);
            }
        }

        public override void OnMouseDoubleClick(CellMouseEventArgs e)
        {
            StartEditing(e);
        }

        public override bool ProcessDialogKey(CellKeyEventArgs e)
        {
            if (e.KeyData == Keys.F2)
            {
                StartEditing(e);
                return true;
            }
            return base.ProcessDialogKey(e);
        }

        public void StartEditing(CellEventArgs e)
        {
            GridView grid = e.CellInfo.HostControl as GridView;
            if (grid == null || !grid.IsEditable(e.CellInfo))
                return;
            editing = e.CellInfo;
            manager = grid.EditorManager;
            EditingControlValue = e.Value;
            manager.StartEditing(this, EditorType, e.CellInfo.ClientCellRect);
        }

        public void StopEditing()
        {
            if (manager != null)
                manager.StopEditing();
        }

        public void CancelEditing()
        {
            if (manager != null)
                manager.CancelEditing();
        }

        public virtual void EditingStarted()
        {
        }

        public virtual void EditingStopped()
        {
            if (editing != null)
                editing.Value = EditingControlValue;
        }
    }
}
