using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI.Text;
using NRichEdit;
using ZendeRel.Text;

namespace MineTro.GUI
{
    /// <summary>In-place editing of a branch's text or a text graphic in a text view laid over
    /// it. The edited text goes back to the model as one undoable change when editing stops.</summary>
    public partial class NovaView
    {
        static readonly HashSet<NMTextArea> editingTexts = new HashSet<NMTextArea>();
        TextViewEx editor;
        NMTextArea editingText;
        bool editorChanged;

        public bool IsEditing { get { return editor != null; } }

        /// <summary>The text view laid over the text being edited, or null.</summary>
        public TextViewEx EditingTextView { get { return editor; } }

        /// <summary>The text graphic being edited, or null.</summary>
        public NMTextArea EditingText { get { return editingText; } }

        /// <summary>Whether some view edits the text graphic (its text is then not drawn).</summary>
        internal static bool IsEditingText(NMTextArea t) { return editingTexts.Contains(t); }

        /// <summary>Edits the selected text graphic, or the text of the first selected branch.</summary>
        public void StartEditing() { StartEditing(null); }

        /// <summary>As StartEditing; typed, when given, replaces the text.</summary>
        void StartEditing(string typed)
        {
            if (map == null || ReadOnly || IsEditing) return;
            EnsureLayout();
            var sel = GetSelectedGraphics();
            NMTextArea t = sel.OfType<NMTextArea>().FirstOrDefault()
                ?? map.SelectedBranches().Cast<NMMapBranch>().Select(b => b.EnclosedTextArea()).FirstOrDefault();
            if (t == null) return;
            ScrollSelectionToVisible();
            editingText = t;
            editingTexts.Add(t);
            editor = NewEditor();
            editor.Document = NSStringDocument.GetDocument(t.Text());
            editor.SelectAll();
            if (typed != null) editor.ReplaceSelection(typed);
            editorChanged = typed != null;
            editor.Document.DocumentChanged += delegate { editorChanged = true; PlaceEditor(); };
            editor.KeyDown += EditorKeyDown;
            // Escape is no input key of a text view; it must reach KeyDown all the same.
            editor.PreviewKeyDown += delegate (object s, PreviewKeyDownEventArgs e) { if (e.KeyData == KeyController.Shared.CancelEditMode) e.IsInputKey = true; };
            PlaceEditor();
            Controls.Add(editor);
            editor.Focus();
            Invalidate();
            if (IsEditingChanged != null) IsEditingChanged(this, EventArgs.Empty);
        }

        /// <summary>Lays the editor over the text, big enough for the text and its pictures as it
        /// grows, in the fonts it has in the editor (which does not zoom): its words stand where the
        /// map draws them (their left, middle or right as the text is aligned).</summary>
        void PlaceEditor()
        {
            if (editor == null) return;
            RectangleF r = editingText.Frame;
            NSAttributedString s = NSStringDocument.GetAttributedString(editor.Document);
            NSMutableAttributedString more = new NSMutableAttributedString();
            more.AppendAttributedString(s);
            more.AppendAttributedString(new NSAttributedString().InitWithStringAttributes("W", MapLayout.Attributes(s)));
            SizeF need, words;
            float maxW = MapLayout.WrapWidth(editingText);
            using (MapLayout.TextLayout l = MapLayout.Lay(more, "", 0, maxW)) need = l.Size;
            using (MapLayout.TextLayout l = MapLayout.Lay(s, "", 0, maxW)) words = l.Size - new SizeF(2, 0);
            // The map draws the words, pictures among them, in (r.X - 1, r.Right + 1), in the middle
            // of the frame's height; the editor shows its text 3 pixels inside its edges.
            PointF p = ToControl(new PointF(r.X - 1, r.Y)), q = ToControl(new PointF(r.Right + 1, r.Bottom));
            float a, w = need.Width + 6, h = need.Height + 6, tw = words.Width;
            using (StringFormat sf = MapLayout.FormatOf(editingText)) a = (int)sf.Alignment / 2f;
            TextAlignment ea = new LineStyle(editor.Document.LineStyle.GetAttributes(0).Attributes).ParagraphStyle;
            float x = p.X + (q.X - p.X - tw) * a - (w - 6 - tw) * (ea == TextAlignment.Center ? .5f : ea == TextAlignment.Right ? 1 : 0) - 3;
            float y = (p.Y + q.Y - words.Height) / 2 - 3;
            editor.Bounds = Rectangle.Round(new RectangleF(x, y, w, h));
        }

        static TextViewEx NewEditor()
        {
            return new TextViewEx { VerticalScrollBarPolicy = ZendeRel.Controls.ScrollBarPolicy.Never };
        }

        public void StopEditing() { EndEditing(true); }

        void EndEditing(bool commit)
        {
            if (editor == null) return;
            TextViewEx ed = editor;
            NMTextArea t = editingText;
            editor = null;
            editingText = null;
            editingTexts.Remove(t);
            if (commit && editorChanged && !ReadOnly)
            {
                NSAttributedString s = NSStringDocument.GetAttributedString(ed.Document);
                t.Group("Typing", () => t.SetText(s));
            }
            bool focused = ed.ContainsFocus;
            Controls.Remove(ed);
            ed.Dispose();
            if (focused) Focus();
            dirty = true;
            Invalidate();
            if (IsEditingChanged != null) IsEditingChanged(this, EventArgs.Empty);
        }

        /// <summary>Enter leaves editing (in rapid fire mode adding and editing the next branch),
        /// Escape drops the change; both after the key is done with.</summary>
        void EditorKeyDown(object sender, KeyEventArgs e)
        {
            KeyController k = KeyController.Shared;
            bool cancel = e.KeyData == k.CancelEditMode;
            if (!cancel && e.KeyData != k.LeaveEditMode) return;
            e.Handled = true;
            NMMapBranch b = editingText.Branch();
            bool next = !cancel && rapidFire && b != null && editingText == b.EnclosedTextArea();
            Action end = () => {
                EndEditing(!cancel);
                if (next && b.Map() == map) AddTo(b, b.Parent() != null);
            };
            if (IsHandleCreated) BeginInvoke(end); else end();
        }
    }
}
