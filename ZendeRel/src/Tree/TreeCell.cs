/*
 * Defines the event argument types passed to tree cells, and the base TreeCell, which paints and
 * measures a node's value, receives mouse and key callbacks, and implements IEditor so a tree's
 * editor manager can edit the node's value. Every argument type carries the tree, the node and the
 * cell rectangle. The mouse, paint and key variants add the mouse event and point, the Graphics
 * and point, or the key data. Editing runs in order: StartEditing records the node, pushes its
 * value into the editing control, records the tree, then asks the tree's EditorManager to start
 * with this cell's EditorType at the edit rectangle in control coordinates. EditingStopped later
 * writes EditingValue back into the node. Since the base cell has no editing control, that value
 * is null here. The base mouse handlers do nothing and ProcessDialogKey consumes no key.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZendeRel.Controls;
using System.Drawing.Design;
using ZendeRel.Utils;

namespace ZendeRel.Tree
{
    public class TreeCellEventArgs : EventArgs
    {
        public readonly TreeView Tree;
        public readonly TreeNode Node;
        public readonly Rectangle CellRect;
        public TreeCellEventArgs(TreeView tree, TreeNode node, Rectangle cellRect)
        {
            Tree = tree;
            Node = node;
            CellRect = cellRect;
        }

        public TreeCell Cell
        {
            get
            {
                // The cell is found through the tree's Cells indexer for this node.
                return Tree.Cells[Node];
            }
        }
    }

    public class TreeCellMouseEventArgs : TreeCellEventArgs
    {
        public readonly MouseEventArgs MouseEvent;
        public readonly PointF MousePoint;

        public TreeCellMouseEventArgs(TreeView tree, TreeNode node, Rectangle cellRect, PointF mousePoint, MouseEventArgs e)
            :base(tree, node, cellRect)
        {
            MousePoint = mousePoint;
            MouseEvent = e;
        }
    }

    public class TreeCellPaintEventArgs : TreeCellEventArgs
    {
        public readonly PointF MousePoint;
        public readonly Graphics Graphics;

        public TreeCellPaintEventArgs(Graphics graphics, TreeView tree, TreeNode node, Rectangle cellRect, PointF mousePoint)
            : base(tree, node, cellRect)
        {
            Graphics = graphics;
            MousePoint = mousePoint;
        }
    }

    public class TreeCellKeyEventArgs : TreeCellEventArgs
    {
        public readonly Keys KeyData;

        public TreeCellKeyEventArgs(TreeView tree, TreeNode node, Rectangle cellRect, Keys keyData)
            : base(tree, node, cellRect)
        {
            KeyData = keyData;
        }
    }

    public class TreeCell : IEditor
    {
        Font font = SystemFonts.DefaultFont;
        Color selectionColor = SystemColors.Highlight;
        EditorType eType;
        TreeNode editingNode;
        TreeView editingTree;

        public virtual Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // Assigning null restores the system default font.
                if (value == null)
                {
                    value = SystemFonts.DefaultFont;
                }
                if (font == value)
                {
                    return;
                }
                font = value;
            }
        }

        public virtual void Render(TreeCellPaintEventArgs e)
        {
            RenderBackground(e);

            object val = e.Node.Value;
            string txt = "" + val;
            // The base rendering draws plain black text at the cell's top-left corner.
            e.Graphics.DrawString(txt, Font, Brushes.Black, e.CellRect.Location);
        }

        protected virtual void RenderBackground(TreeCellPaintEventArgs e)
        {
            if (e.Tree.Selection.IsSelected(e.Node))
            {
                // Alpha 216 when the tree has focus and 64 otherwise, so the selection fades when
                // focus leaves the tree.
                int a = (e.Tree.Focused) ? 216 : 64;
                using (SolidBrush br = new SolidBrush(Color.FromArgb(a, SelectedBackground)))
                {
                    e.Graphics.FillRectangle(br, e.CellRect);
                }
            }
            // The focus rectangle is drawn independently of selection, so a node can be focused
            // without being selected.
            TreeNode node = e.Tree.FocusedNode;
            if (node == e.Node)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, e.CellRect);
            }
        }

        public virtual Color SelectedBackground
        {
            get
            {
                return selectionColor;
            }
            set
            {
                if (selectionColor == value)
                {
                    return;
                }
                selectionColor = value;
            }
        }

        public virtual Size Measure(TreeNode node)
        {
            Size size = TextRenderer.MeasureText("" + node.Value, Font);
            // The height is at least 18 pixels, so text measuring 13 high still yields 18.
            if (size.Height < 18)
                size.Height = 18;
            return size;
        }

        #region as IEditor

        public virtual bool StartEditing(TreeCellEventArgs e)
        {
            // EditingNode has to be set before EditingValue reads its value, and EditingTree
            // before its EditorManager is used.
            EditingNode = e.Node;
            EditingValue = EditingNode.Value;
            EditingTree = e.Tree;

            // EditRect is in tree coordinates and is converted with ToControl before being handed
            // to the editor manager.
            return EditingTree.EditorManager.StartEditing(this, EditorType, e.Tree.ToControl(EditRect(e)));
        }
        /// <summary>
        /// Override this to place the editor somewhere other than the full cell rectangle.
        /// </summary>
        public virtual Rectangle EditRect(TreeCellEventArgs e)
        {
            return e.CellRect;
        }

        public virtual object EditingValue
        {
            get
            {
                if (this.EditingControl != null)
                    return EditingControl.Text;
                else
                    return null;
            }
            set
            {
                if (this.EditingControl != null)
                    EditingControl.Text = String.Format("{0}", value);
            }
        }

        public virtual Control EditingControl
        {
            get
            {
                return null;
            }
        }

        public virtual TreeNode EditingNode
        {
            get
            {
                return editingNode;
            }
            protected set
            {
                editingNode = value;
            }
        }

        public virtual void EditingStopped()
        {
            // This relies on StartEditing having set EditingNode. The value stored is whatever
            // EditingValue yields at this moment.
            EditingNode.Value = EditingValue;
        }

        public virtual void EditingStarted()
        {
        }

        public virtual EditorType EditorType
        {
            get
            {
                return eType;
            }
            set
            {
                eType = value;
            }
        }

        public virtual TreeView EditingTree
        {
            get
            {
                return editingTree;
            }
            set
            {
                editingTree = value;
            }
        }

        #endregion


        #region Event handlers
        public virtual void OnMouseDown(TreeCellMouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(TreeCellMouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(TreeCellMouseEventArgs e)
        {
        }

        public virtual void OnMouseWheel(TreeCellMouseEventArgs e)
        {
        }

        public virtual void OnMouseClick(TreeCellMouseEventArgs e)
        {
        }

        public virtual void OnMouseDoubleClick(TreeCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Returning true tells the caller the key was handled by the cell.
        /// </summary>
        public virtual bool ProcessDialogKey(TreeCellKeyEventArgs e)
        {
            return false;
        }
        #endregion
    }

}
