/*
 * Keeps at most one editor open: StartEditing first stops any current edit, then adds the editor's
 * control to the host and hooks its Leave event. Close unhooks and removes that control, after
 * which StopEditing has the editor commit and CancelEditing does not. A non-null editor field is
 * what marks an edit in progress, and Close clears it before touching the control, so a nested
 * stop or cancel returns at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>
    /// Shows one IEditor at a time over a host control: its editing control is laid over the
    /// given rectangle and focused; Stop commits the value, Cancel drops it. Leaving the editor
    /// commits it as well.
    /// </summary>
    public class EditorManager
    {
        readonly Control host;
        IEditor editor;

        public EditorManager(Control host)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            this.host = host;
        }

        public IEditor Editor
        {
            get { return editor; }
        }

        public bool IsEditing
        {
            get { return editor != null; }
        }

        public event EventHandler EditingStarted;
        public event EventHandler EditingStopped;
        public event EventHandler EditingCanceled;

        /// <param name="controlRect">Where the editor goes, in the host's client coordinates.</param>
        public bool StartEditing(IEditor editor, EditorType type, Rectangle controlRect)
        {
            // A previous edit is committed here even if the new one then fails for want of a
            // control.
            StopEditing();
            Control c = editor == null ? null : editor.EditingControl;
            if (c == null)
                return false;
            // For example, a 200x60 rectangle with a 20-pixel-high control becomes 200x20 at the
            // same top-left corner.
            if (type == EditorType.Inline)
                controlRect.Height = c.Height;
            c.Bounds = controlRect;
            this.editor = editor;
            host.Controls.Add(c);
            // This is what makes moving the focus elsewhere commit the value.
            c.Leave += editor_Leave;
            c.Visible = true;
            c.Focus();
            editor.EditingStarted();
            if (EditingStarted != null)
                EditingStarted(this, EventArgs.Empty);
            return true;
        }

        void editor_Leave(object sender, EventArgs e)
        {
            StopEditing();
        }

        IEditor Close()
        {
            IEditor ed = editor;
            editor = null;
            Control c = ed.EditingControl;
            if (c != null)
            {
                c.Leave -= editor_Leave;
                // Read before removal, so the host only takes the focus back when the editor held
                // it.
                bool focused = c.ContainsFocus;
                host.Controls.Remove(c);
                if (focused)
                    host.Focus();
            }
            return ed;
        }

        public void StopEditing()
        {
            if (editor == null)
                return;
            // The editor commits only after its control has left the host.
            Close().EditingStopped();
            host.Invalidate();
            if (EditingStopped != null)
                EditingStopped(this, EventArgs.Empty);
        }

        public void CancelEditing()
        {
            if (editor == null)
                return;
            Close();
            host.Invalidate();
            if (EditingCanceled != null)
                EditingCanceled(this, EventArgs.Empty);
        }
    }
}
