/*
 * An owner-drawn tree view over a node collection. Any change to the nodes, or RefreshNodes, only
 * marks the layout invalid and repaints. The next paint, hit test or row lookup rebuilds the flat
 * list of shown rows, stacked top to bottom, with x set by depth and size given by each cell's
 * Measure. A mouse press updates the view's own expansion, selection and focus before the node's
 * cell sees it. Keys go to the focused node's cell first and then to the view's navigation.
 * Selection and focus are cleared when the collection is replaced, and a removed node is taken out
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZendeRel.Controls;

using Microsoft.Win32;

using ZendeRel.Utils;
using System.Windows.Forms;

namespace ZendeRel.Tree
{
    public enum TreeSelectionMode
    {
        Single,
        Multiple
    }

    public delegate void TreeSelectionChangedHandler(object sender, TreeSelectionChangedEventArgs e);

    /// <summary>
    /// An owner-drawn tree. Each shown node is a row, indented by its depth, with an expand
    /// handle unless it is a leaf; the row is drawn, measured and edited by the node's
    /// TreeCell. Click selects, Ctrl+click adds in Multiple mode, the arrow keys move and
    /// expand, double-click or Return edits in place, and a drag carries DragValue.
    /// </summary>
    public class TreeView : ScrollView
    {
        /// <summary>
        /// Width of each depth step and of the expand-handle column to the left of a row.
        /// </summary>
        const int Indent = 16;
        readonly CellManager<TreeNode, TreeCell> cells = new CellManager<TreeNode, TreeCell>();
        readonly TreeSelectionModel selection = new TreeSelectionModel();
        /// <summary>
        /// Shown rows in display order, valid only while layoutValid is set.
        /// </summary>
        readonly List<Row> rows = new List<Row>();
        TreeNodeCollection nodes;
        EditorManager editorManager;
        TreeNode focusedNode;
        bool layoutValid;

        class Row
        {
            public TreeNode Node;
            public Rectangle Bounds;
        }

        public TreeView()
        {
            cells.DefaultValue = new DefaultTreeCell<TextBox>();
            // Any selection change repaints the whole view.
            selection.SelectionChanged += delegate { Invalidate(); };
            BackColor = SystemColors.Window;
            // Null installs an empty collection, so nodes is never null after construction.
            Nodes = null;
        }

        public CellManager<TreeNode, TreeCell> Cells
        {
            get { return cells; }
        }

        public TreeSelectionModel Selection
        {
            get { return selection; }
        }

        public EditorManager EditorManager
        {
            // Created at first use.
            get { return editorManager ?? (editorManager = new EditorManager(this)); }
        }

        public bool IsEditing
        {
            get { return editorManager != null && editorManager.IsEditing; }
        }

        public TreeCell EditingCell
        {
            get { return IsEditing ? editorManager.Editor as TreeCell : null; }
        }

        /// <summary>The node with the keyboard focus rectangle.</summary>
        public TreeNode FocusedNode
        {
            get { return focusedNode; }
            set { focusedNode = value; Invalidate(); }
        }

        /// <summary>The top nodes; null shows an empty tree.</summary>
        public TreeNodeCollection Nodes
        {
            get { return nodes; }
            set
            {
                // The old collection is unhooked first, so only the shown tree's changes reach
                // this view.
                if (nodes != null)
                    nodes.TreeChanged -= nodes_TreeChanged;
                nodes = value ?? new TreeNodeCollection();
                nodes.TreeChanged += nodes_TreeChanged;
                // Selection and focus belonged to the old nodes and are dropped.
                selection.Clear();
                focusedNode = null;
                RefreshNodes();
            }
        }

        /// <summary>Raised for every change of a node in the tree.</summary>
        public event TreeEventHandler TreeChanged;

        void nodes_TreeChanged(object sender, TreeEventArgs e)
        {
            if (e.Type == TreeEventType.NodeRemoved)
            {
                // A removed node leaves the selection and focus before the layout is rebuilt.
                selection.Remove(e.Node);
                if (focusedNode == e.Node)
                    focusedNode = null;
            }
            RefreshNodes();
            if (TreeChanged != null)
                TreeChanged(this, e);
        }

        /// <summary>Lays the shown nodes out again at the next use.</summary>
        public void RefreshNodes()
        {
            // Cheap to call many times: the rows are rebuilt once, at the next EnsureLayout.
            layoutValid = false;
            Invalidate();
        }

        void EnsureLayout()
        {
            if (layoutValid)
                return;
            layoutValid = true;
            rows.Clear();
            Size view = Size.Empty;
            // view grows to the widest right edge and to the bottom of the last row.
            AddRows(nodes, 0, ref view);
            ViewSize = view;
        }

        void AddRows(TreeNodeCollection c, int level, ref Size view)
        {
            foreach (TreeNode n in c)
            {
                TreeCell cell = cells[n];
                Size s = cell == null ? Size.Empty : cell.Measure(n);
                // x is (depth+1)·16, leaving a handle column; e.g. a depth-1 node starts at 32
                // with its handle at 16, and y is the previous row's bottom.
                Row r = new Row { Node = n, Bounds = new Rectangle((level + 1) * Indent, view.Height, s.Width, s.Height) };
                rows.Add(r);
                view = new Size(Math.Max(view.Width, r.Bounds.Right), r.Bounds.Bottom);
                // Children are shown only under expanded non-leaf nodes, recursively.
                if (!n.IsLeaf && n.Expanded)
                    AddRows(n.ChildNodes, level + 1, ref view);
            }
        }

        Row RowOf(TreeNode node)
        {
            EnsureLayout();
            // Linear search; null when the node is hidden under a collapsed parent or isn't in the
            // tree.
            return rows.Find(r => r.Node == node);
        }

        /// <summary>The node's row in view coordinates, or empty when it is not shown.</summary>
        public Rectangle GetNodeBounds(TreeNode node)
        {
            Row r = RowOf(node);
            return r == null ? Rectangle.Empty : r.Bounds;
        }

        /// <summary>The node under a point in client coordinates, and whether it is on its handle.</summary>
        public TreeLocation HitTest(Point client)
        {
            EnsureLayout();
            Point p = ToView(client);
            // Rows are stacked without gaps, so the row spanning p.Y is the hit; a point right of
            // the row still hits it, and one left of the handle column misses.
            Row r = rows.Find(x => x.Bounds.Top <= p.Y && p.Y < x.Bounds.Bottom);
            if (r == null || p.X < r.Bounds.X - Indent)
                return null;
            // The strip Indent wide left of Bounds.X is the handle, for non-leaf nodes only.
            return new TreeLocation(r.Node, !r.Node.IsLeaf && p.X < r.Bounds.X);
        }

        protected override void PaintView(Graphics g, Rectangle viewClip)
        {
            EnsureLayout();
            // The mouse position in view coordinates is passed to each cell's Render.
            Point mouse = ToView(PointToClient(MousePosition));
            foreach (Row r in rows)
            {
                // Rows wholly outside the clip are skipped.
                if (r.Bounds.Bottom < viewClip.Top || r.Bounds.Top > viewClip.Bottom)
                    continue;
                if (!r.Node.IsLeaf)
                {
                    // An 8×8 box, 3 in from the handle column's left and centred vertically,
                    // always with a minus, plus a vertical bar when collapsed.
                    Rectangle h = new Rectangle(r.Bounds.X - Indent + 3, r.Bounds.Y + (r.Bounds.Height - 9) / 2, 8, 8);
                    g.FillRectangle(SystemBrushes.Window, h);
                    g.DrawRectangle(SystemPens.ControlDark, h);
                    g.DrawLine(SystemPens.ControlText, h.X + 2, h.Y + 4, h.Right - 2, h.Y + 4);
                    if (!r.Node.Expanded)
                        g.DrawLine(SystemPens.ControlText, h.X + 4, h.Y + 2, h.X + 4, h.Bottom - 2);
                }
                TreeCell cell = cells[r.Node];
                if (cell != null)
                    cell.Render(new TreeCellPaintEventArgs(g, this, r.Node, r.Bounds, mouse));
            }
        }

        void SelectRow(int index)
        {
            // Out-of-range indexes, e.g. Up on the first row, do nothing.
            if (index < 0 || index >= rows.Count)
                return;
            TreeNode n = rows[index].Node;
            selection.SetNodes(n);
            FocusedNode = n;
            ScrollToVisible(rows[index].Bounds);
        }

        TreeCellMouseEventArgs MouseArgs(TreeLocation l, MouseEventArgs e)
        {
            return new TreeCellMouseEventArgs(this, l.Node, GetNodeBounds(l.Node), ToView(e.Location), e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            TreeLocation l = HitTest(e.Location);
            // A press on the handle toggles expansion and leaves the selection unchanged.
            if (l != null && l.Handle)
                l.Node.Expanded = !l.Node.Expanded;
            else if (l != null && e.Button == MouseButtons.Left)
            {
                // Ctrl toggles the node in or out of the selection only in Multiple mode;
                // otherwise the node alone becomes selected.
                if ((ModifierKeys & Keys.Control) != 0 && selection.SelectionMode == TreeSelectionMode.Multiple)
                {
                    if (selection.IsSelected(l.Node))
                        selection.Remove(l.Node);
                    else
                        selection.AddNodes(l.Node);
                }
                else
                    selection.SetNodes(l.Node);
                FocusedNode = l.Node;
            }
            // The cell sees the press after selection and focus have changed; presses on the
            // handle are not passed on.
            if (l != null && !l.Handle && cells[l.Node] != null)
                cells[l.Node].OnMouseDown(MouseArgs(l, e));
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TreeLocation l = HitTest(e.Location);
            if (l != null && !l.Handle && cells[l.Node] != null)
                cells[l.Node].OnMouseMove(MouseArgs(l, e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            TreeLocation l = HitTest(e.Location);
            if (l != null && !l.Handle && cells[l.Node] != null)
                cells[l.Node].OnMouseUp(MouseArgs(l, e));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            TreeLocation l = HitTest(e.Location);
            if (l != null && !l.Handle && cells[l.Node] != null)
                cells[l.Node].OnMouseClick(MouseArgs(l, e));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeLocation l = HitTest(e.Location);
            if (l != null && !l.Handle && cells[l.Node] != null)
                cells[l.Node].OnMouseDoubleClick(MouseArgs(l, e));
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Keys act on the focused node, else the selected node; while editing no row is used,
            // so keys go to the base class.
            TreeNode n = focusedNode ?? selection.SelectedNode;
            Row r = n == null || IsEditing ? null : RowOf(n);
            if (r != null)
            {
                TreeCell cell = cells[n];
                // The cell gets the key first and can claim it.
                if (cell != null && cell.ProcessDialogKey(new TreeCellKeyEventArgs(this, n, r.Bounds, keyData)))
                    return true;
                int i = rows.IndexOf(r);
                // When IsKeyNavigate is false, every key falls through to the base class.
                switch (IsKeyNavigate ? keyData : Keys.None)
                {
                    case Keys.Up:
                        SelectRow(i - 1);
                        return true;
                    case Keys.Down:
                        SelectRow(i + 1);
                        return true;
                    case Keys.Right:
                        // Right expands a collapsed node or else moves to the next row; on a leaf
                        // the key is consumed and nothing happens.
                        if (!n.IsLeaf && !n.Expanded)
                            n.Expanded = true;
                        else if (!n.IsLeaf)
                            SelectRow(i + 1);
                        return true;
                    case Keys.Left:
                        // Left collapses an expanded node or else selects its parent's row;
                        // without a parent the key is still consumed.
                        if (!n.IsLeaf && n.Expanded)
                            n.Expanded = false;
                        else if (n.Parent != null)
                            SelectRow(rows.FindIndex(x => x.Node == n.Parent));
                        return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>By default the selected nodes are dragged.</summary>
        public override object DragValue()
        {
            // Nothing is dragged when the selection is empty.
            return selection.IsEmpty ? null : selection.SelectedNodes;
        }

        /// <summary>The dragged node's picture follows the mouse.</summary>
        protected override void BeginDrag()
        {
            object value = DragValue();
            if (value == null)
                return;
            // Only SelectedNode's row is shown following the mouse, even when several nodes are
            // dragged, and only if it has a shown row.
            TreeNode n = selection.SelectedNode;
            if (n != null && RowOf(n) != null)
            {
                DragingForm.Track(this, ToControl(GetNodeBounds(n)));
                // Beside the cursor, not under it: a window under the cursor would take the drop
                // (Mono's windows are never click-through).
                DragingForm.MouseOffset = new Size(8, 8);
            }
            // The drag starts even without that picture.
            StartDraging(DragAllowedEffects(), value);
        }
    }
}
