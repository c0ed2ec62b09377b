/*
 * Maps one key press and its modifier bits onto editing calls of a TextView. It returns true when
 * the key was handled and false so the caller can process the key. Caret keys use the view's
 * DocumentUI for cluster or word steps, line ends and hit tests around the caret's line. Deleting
 * first turns an empty selection into the one-step range next to the caret, then replaces the
 * selection with nothing. Letter shortcuts for clipboard, undo and style toggles are reached only
 * with Control, in a second switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MineTro.Utils;

namespace ZendeRel.Text
{
    /// <summary>
    /// The keys of a <see cref="TextView"/>: caret moves (Shift extends the selection, Control
    /// moves by words or to the ends), deleting, line breaks and tabs, clipboard, undo and the
    /// bold/italic/underline shortcuts.
    /// </summary>
    internal static class DefaultTextManager
    {
        public static bool ProcessKey(TextView view, Keys keyData)
        {
            // The modifier bits are tested separately from the key code, which each switch masks
            // out with Keys.KeyCode.
            bool shift = (keyData & Keys.Shift) != 0, ctrl = (keyData & Keys.Control) != 0;
            Document doc = view.Document;
            DocumentUI ui = view.DocumentUI;
            // Caret steps and deletions are measured from the leading end of the selection.
            int lead = view.SelectionLeading.Offset;
            // Control switches every caret step from one character cluster to one word.
            ScriptMove step = ctrl ? ScriptMove.Word : ScriptMove.Cluster;
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                    bool forward = (keyData & Keys.KeyCode) == Keys.Right;
                    // With a selection and no Shift, Left and Right collapse it to its start or
                    // end instead of stepping; e.g. with a selection of 4..9, Right puts the caret
                    // at 9.
                    if (view.SelectionLength > 0 && !shift)
                        view.MoveCaret(forward ? view.SelectionEnd : view.SelectionStart, false);
                    else
                        view.MoveCaret(ui.NextOffset(lead, forward, step), shift);
                    return true;
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                {
                    RectangleF line = view.CaretLine;
                    float x = view.CaretX;
                    Keys k = keyData & Keys.KeyCode;
                    // Up and Down probe one unit outside the caret's line; PageUp and PageDown
                    // probe a whole client height further, at the caret's remembered x.
                    float y = k == Keys.Up ? line.Top - 1 : k == Keys.Down ? line.Bottom + 1
                        : k == Keys.PageUp ? line.Top - view.ClientSize.Height : line.Bottom + view.ClientSize.Height;
                    // Points above the document go to offset 0 and points below it go to the end;
                    // only points inside are hit tested.
                    int offset = y < 0 ? 0 : y > ui.DocumentHeight ? doc.Length : ui.HitTest(new PointF(x, y));
                    view.MoveCaret(offset, shift);
                    // Stores the starting x again after the move, so the next vertical move probes
                    // from the same column.
                    view.CaretX = x;
                    return true;
                }
                case Keys.Home:
                case Keys.End:
                {
                    bool home = (keyData & Keys.KeyCode) == Keys.Home;
                    int start, len;
                    ui.GetLineInfo(lead, out start, out len);
                    // Ctrl+Home and Ctrl+End go to the document's ends; plain Home and End go to
                    // start and start+len of the caret's line.
                    int offset = ctrl ? (home ? 0 : doc.Length) : home ? start : start + len;
                    // When the layout has no document, both keys fall back to the document's ends.
                    view.MoveCaret(ui.Document == null ? (home ? 0 : doc.Length) : offset, shift);
                    return true;
                }
                case Keys.Back:
                case Keys.Delete:
                    if (view.SelectionLength == 0)
                    {
                        bool back = (keyData & Keys.KeyCode) == Keys.Back;
                        // Without a layout document the other end is one offset away; otherwise it
                        // is one cluster or word step (with Ctrl), backward for Backspace and
                        // forward for Delete.
                        int other = ui.Document == null ? lead + (back ? -1 : 1) : ui.NextOffset(lead, !back, step);
                        // Clamped to 0..Length, so Backspace at 0 or Delete at the end gives other
                        // == lead and does nothing.
                        other = Math.Max(0, Math.Min(doc.Length, other));
                        if (other == lead) return true;
                        view.SetSelection(lead, other);
                    }
                    // Replacing with a null Document deletes the selection, whether the user made
                    // it or the lines above did.
                    view.ReplaceSelection((Document)null);
                    return true;
                case Keys.Enter:
                    view.ReplaceSelection("\n");
                    return true;
                case Keys.Tab:
                    // Ctrl+Tab is returned unhandled.
                    if (ctrl) return false;
                    view.ReplaceSelection("\t");
                    return true;
                case Keys.Apps:
                    view.ContextMenuByKey();
                    return true;
                case Keys.F10:
                    // Only Shift+F10 opens the context menu, as the Apps key does.
                    if (!shift) return false;
                    view.ContextMenuByKey();
                    return true;
            }
            // Letters and Insert act only with Control held.
            if (!ctrl) return false;
            switch (keyData & Keys.KeyCode)
            {
                case Keys.A: view.SelectAll(); return true;
                case Keys.C: case Keys.Insert: view.Copy(); return true;
                case Keys.X: view.Cut(); return true;
                case Keys.V: view.Paste(); return true;
                // Ctrl+Shift+Z redoes, the same as Ctrl+Y.
                case Keys.Z: if (shift) view.Redo(); else view.Undo(); return true;
                case Keys.Y: view.Redo(); return true;
                case Keys.B: view.Bold = !view.Bold; return true;
                case Keys.I: view.Italic = !view.Italic; return true;
                // Underline is a byte level: the toggle turns any nonzero level, double (2)
                // included, off, and turns 0 into single (1).
                case Keys.U: view.Underline = (byte)(view.Underline == 0 ? 1 : 0); return true;
            }
            return false;
        }
    }
}
