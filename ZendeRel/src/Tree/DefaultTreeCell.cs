/*
 * A tree cell that owns an editing control of type T, created in its constructor. It renders a
 * node as an optional image or icon followed by the node's value as text, both placed vertically
 * by VerticalAlignment. Editing starts on Return or on a plain left double-click, and only while
 * Editable. When T is a TextBox, Return and Escape inside it stop or cancel editing through the
 * tree's editor manager. Measure sizes the same layout: the image or icon width plus a gap beside
 * the text, at the taller of the two heights. A node's own image takes priority over the cell's
 * Image, which takes priority over Icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZendeRel.Controls;
using ZendeRel.Utils;

namespace ZendeRel.Tree
{
    public class DefaultTreeCell<T>: TreeCell, IDisposable where T : Control, new()
    {
        T control;
        public bool Editable = true;
        public Alignment VerticalAlignment = Alignment.Bottom;

        public DefaultTreeCell()
        {
            this.control = new T();
            control.Anchor = AnchorStyles.None;
            control.Dock = DockStyle.None;

            TextBox tb = control as TextBox;
            if (tb != null)
            {
                // The box is kept at least 100 pixels wide at its current height.
                tb.MinimumSize = new Size(100, control.Height);
                tb.KeyDown += new KeyEventHandler(tb_KeyDown);
            }
        }

        void tb_KeyDown (object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Marking the key handled keeps the TextBox from also processing it. EditingTree
                // is only set once StartEditing has run.
                case Keys.Return:
                    e.Handled = true;
                    this.EditingTree.EditorManager.StopEditing();
                    break;
                case Keys.Escape:
                    e.Handled = true;
                    this.EditingTree.EditorManager.CancelEditing();
                    break;
            }
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
            // The cell owns the control it created and disposes it here.
            this.control.Dispose();
        }

        #endregion

        protected T Control
        {
            get
            {
                return control;
            }
        }

        public override Control EditingControl
        {
            get
            {
                // Returning null when not editable makes the base EditingValue getter yield null
                // and its setter do nothing.
                return Editable ? (Control) : null;
            }
        }

        public override bool StartEditing(TreeCellEventArgs e)
        {
            if (!Editable)
                return false;

            return base.StartEditing(e);
        }

        public override bool ProcessDialogKey(TreeCellKeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Return is reported as consumed even when StartEditing declines.
                StartEditing(e);
                return true;
            }
            return base.ProcessDialogKey(e);
        }

        public override void OnMouseDoubleClick(TreeCellMouseEventArgs e)
        {
            // A double-click with Ctrl, Shift or Alt held does not start editing.
            if (e.MouseEvent.Button == MouseButtons.Left && System.Windows.Forms.Control.ModifierKeys == 0)
                StartEditing(e);
        }

        public override void Render(TreeCellPaintEventArgs e)
        {
            RenderBackground(e);

            int x_offset = 0;
            Image img;
            if (GetImage(e.Node) != null)
            {
                img = GetImage(e.Node);
                int y_offset = VerticalAlignment.GetLocation(e.CellRect.Height, GetImage(e.Node).Height);
                e.Graphics.DrawImage(img, x_offset + 1 + e.CellRect.X, y_offset + e.CellRect.Y, img.Width, img.Height);
                // The image is drawn at X+1, so a 16-pixel image puts the text at X+18, one pixel
                // past the image.
                x_offset = GetImage(e.Node).Width + 2;
            }
            else if (Icon != null)
            {
                int y_offset = VerticalAlignment.GetLocation(e.CellRect.Height, Icon.Height);
                e.Graphics.DrawIcon(Icon, x_offset + 1 + e.CellRect.X, y_offset + e.CellRect.Y);
                x_offset = Icon.Width + 2;
            }

            // Concatenating with "" turns a null value into an empty string instead of throwing.
            string val = ""+e.Node.Value;
            int text_offset;
            text_offset = VerticalAlignment.GetLocation(e.CellRect.Height, (int) e.Graphics.MeasureString(val, Font).Height);
            // Selected nodes use the selection foreground so the text stays readable on the
            // selection fill.
            Color col = e.Tree.Selection.IsSelected(e.Node) ? SelectedForeground : ForeColor;
            using (Brush br = new SolidBrush(col))
            {
                e.Graphics.DrawString(val, Font, br, x_offset + e.CellRect.X, text_offset + e.CellRect.Y);
            }
        }

        public override Size Measure(TreeNode node)
        {
            // With no image, a height of -2 never beats the text height. The width still gets the
            // 2-pixel gap added below.
            Size imgSize = new Size(0, -2);
            if (GetImage(node) != null)
            {
                imgSize = GetImage(node).Size;
            }
            else if (Icon != null)
            {
                imgSize = Icon.Size;
            }
            // A 16-pixel image gives 18, matching the text offset used in Render.
            imgSize.Width += 2;

            Size valSize;
            using (ScreenGraphics sg = new ScreenGraphics())
            {
                // Measuring happens on a screen Graphics, and Ceiling rounds fractional text sizes
                // up to whole pixels.
                valSize = Size.Ceiling(sg.Graphics.MeasureString("" + node.Value, Font));
            }
            if (imgSize.Height > valSize.Height)
            {
                valSize.Height = imgSize.Height;
            }
            valSize.Width += imgSize.Width;
            return valSize;
        }

        Color foreColor = SystemColors.WindowText;
        public virtual Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                // Only the stored value changes. Nothing is invalidated here.
                if (foreColor == value)
                {
                    return;
                }
                foreColor = value;
            }
        }

        Color selectionForeColor = SystemColors.HighlightText;
        public virtual Color SelectedForeground
        {
            get
            {
                return selectionForeColor;
            }
            set
            {
                if (selectionForeColor == value)
                {
                    return;
                }
                selectionForeColor = value;
            }
        }

        private Image image;

        public virtual Image GetImage (TreeNode node)
        {
            // A node's own image overrides the cell-wide Image.
            Image img = node.Image;
            if (img != null)
                return img;

            return Image;
        }

        public virtual Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }

        private Icon icon;
        public string Format;
        public virtual Icon Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
            }
        }
    }

}
