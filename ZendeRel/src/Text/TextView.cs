/*
 * Hosts a Document in a scrolling control, showing it through a DocumentUI layout and editing it
 * from keys, mouse, clipboard and style properties. The selection is two positions, anchor and
 * lead. Each change goes through SetSelection or ReplaceSelection, which scroll to the caret and
 * call CheckSelection so that SelectionChanged fires only when the offsets really change. Text
 * changes come back as layout events in HLayoutChanged, which resizes the view and raises
 * TextChanged. Character styles live in the document or, with nothing selected, in typingStyle
 * until the next typing. Painting and hit testing move between control, view and layout
 * coordinates by the Margin.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZendeRel.Controls;
using ZendeRel.Text.RtfRead;
using ZendeRel.Text.RtfWrite;

namespace ZendeRel.Text
{
    /// <summary>
    /// A rich text editor over a <see cref="Document"/>: typing, selecting with mouse and keys,
    /// clipboard, undo, character and paragraph styles, pictures, links and search. The style
    /// properties read the style at the selection and set it on the selection, or on the text
    /// about to be typed when nothing is selected.
    /// </summary>
    public class TextView : ScrollView
    {
        /// <summary>
        /// Gap in pixels around the layout. Painting shifts by it, hit testing takes it off, and
        /// the view size adds it on both sides.
        /// </summary>
        private const int Margin = 3;

        /// <summary>
        /// The layout of the current document; it paints, hit tests and moves by words.
        /// </summary>
        private readonly DocumentUI ui;
        private Document document;
        /// <summary>
        /// anchor is where a selection began and lead is the caret end; they may lie in either
        /// order. Both are null only when there is no document.
        /// </summary>
        private Position anchor, lead;
        /// <summary>The style given to typed text; null takes it from the text before the caret.</summary>
        private ReadonlyHashtable typingStyle;
        /// <summary>
        /// The last selection reported. -1 can never equal a real offset, so setting lastStart to
        /// it makes the next CheckSelection report.
        /// </summary>
        private int lastStart = -1, lastEnd = -1;
        /// <summary>
        /// Remembered caret x for up and down moves; -1 means none, and CaretX then uses the
        /// caret's current x.
        /// </summary>
        private float caretX = -1;
        /// <summary>
        /// caretOn is the blink phase, and selecting is true while a left-button drag is under way.
        /// </summary>
        private bool caretOn, selecting, wordWrap = true;
        /// <summary>
        /// Toggles caretOn every 500 ms while the control has focus.
        /// </summary>
        private readonly Timer caretTimer = new Timer();

        public event EventHandler SelectionChanged;
        /// <summary>Raised when link text is followed; without a handler the link is opened by the system.</summary>
        public event LinkClickedEventHandler LinkClicked;

        /// <summary>
        /// Sets up layout, look and timer first; the document is set last because its setter uses
        /// ui and raises events.
        /// </summary>
        public TextView()
        {
            // The layout gets its drawing source from this control.
            ui = new DocumentUI(DocumentUI.GetSource(this));
            // Layout changes, text edits included, come back through HLayoutChanged.
            ui.DocumentChanged += HLayoutChanged;
            BackColor = SystemColors.Window;
            Cursor = Cursors.IBeam;
            TabStop = true;
            // With word wrap on by default, lines fit the width, so there is no horizontal scroll
            // bar.
            HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            caretTimer.Interval = 500;
            // Repaints only the caret strip, not the whole control.
            caretTimer.Tick += delegate { caretOn = !caretOn; InvalidateCaret(); };
            Document = new Document();
        }

        #region document and text

        /// <summary>The document shown and edited; null shows nothing.</summary>
        public Document Document
        {
            get { return document; }
            // Setting the same document does nothing. A new one gets both positions at 0 and no
            // typing style.
            set
            {
                if (document == value) return;
                document = value;
                anchor = value == null ? null : value.CreatePosition(0);
                lead = value == null ? null : value.CreatePosition(0);
                typingStyle = null;
                // Layout needs a handle, so a new document set before the handle exists is kept in
                // needLayout and given to ui in OnHandleCreated. A null document is passed on at
                // once.
                if (IsHandleCreated || value == null)
                    ui.Document = value;
                else
                    needLayout = true;
                // The view size is worked out again from the new layout (empty when there is
                // none).
                UpdateView();
                OnTextChanged(EventArgs.Empty);
                // A new document reports its selection even at the same offsets, so that what
                // shows the style at the selection shows the new document's.
                lastStart = -1;
                CheckSelection();
            }
        }

        /// <summary>
        /// True while a document is waiting for the handle before it is laid out.
        /// </summary>
        private bool needLayout;

        /// <summary>The text of the document; setting it replaces all of the text.</summary>
        public override string Text
        {
            // Gives "" rather than null when there is no document.
            get { return document == null ? "" : document.ToString(); }
            set
            {
                // With no document, a new one is made from the text. Otherwise all text is
                // replaced in one edit, and null counts as "".
                if (document == null)
                    Document = new Document(value);
                else
                    document.Replace(0, document.Length, value ?? "");
            }
        }

        /// <summary>The layout of the document.</summary>
        public DocumentUI DocumentUI
        {
            get { return ui; }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set
            {
                // Wrapping lines to the width leaves nothing to scroll sideways, so the horizontal
                // bar is shown only without wrap.
                wordWrap = value;
                HorizontalScrollBarPolicy = value ? ScrollBarPolicy.Never : ScrollBarPolicy.Auto;
                UpdateLineWidth();
            }
        }

        private void UpdateLineWidth()
        {
            // Wrap width is the client width less both margins, at least 10: a 400-pixel client
            // gives 394. -1 means no wrapping.
            ui.LineWidth = wordWrap ? Math.Max(10, ClientSize.Width - 2 * Margin) : -1;
            ui.WordWrap = wordWrap;
            UpdateView();
        }

        /// <summary>
        /// Gives the layout a document that was set before the handle existed, then fits lines to
        /// the new client size.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (needLayout)
            {
                needLayout = false;
                ui.Document = document;
            }
            UpdateLineWidth();
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // Before the handle exists, OnHandleCreated sets the width instead.
            if (IsHandleCreated)
                UpdateLineWidth();
        }

        /// <summary>
        /// Runs after every layout change. Only an event that carries a DocumentEvent raises
        /// TextChanged and scrolls to the caret; the others just resize and repaint. The selection
        /// is checked in both cases.
        /// </summary>
        private void HLayoutChanged(object sender, DocumentUIEventArgs e)
        {
            UpdateView();
            if (e.DocumentEvent != null)
            {
                OnTextChanged(EventArgs.Empty);
                ScrollToCaret();
            }
            CheckSelection();
        }

        /// <summary>
        /// The scrollable size is the layout size rounded up plus both margins. A layout of 200.3
        /// by 50 gives 207 by 56.
        /// </summary>
        private void UpdateView()
        {
            SizeF size = ui.Document == null ? SizeF.Empty : ui.DocumentSize;
            ViewSize = new Size((int)Math.Ceiling(size.Width) + 2 * Margin, (int)Math.Ceiling(size.Height) + 2 * Margin);
            Invalidate();
        }

        #endregion

        #region selection

        public Position SelectionAnchor
        {
            get { return anchor; }
        }

        public Position SelectionLeading
        {
            get { return lead; }
        }

        public int SelectionStart
        {
            // The lower of the two offsets, whichever end the caret is at; 0 when there is no
            // document.
            get { return anchor == null ? 0 : Math.Min(anchor.Offset, lead.Offset); }
        }

        public int SelectionEnd
        {
            get { return anchor == null ? 0 : Math.Max(anchor.Offset, lead.Offset); }
        }

        public int SelectionLength
        {
            get { return SelectionEnd - SelectionStart; }
        }

        /// <summary>Selects len characters from start; the caret goes to the end.</summary>
        public void Select(int start, int len)
        {
            // The anchor goes to start and the caret to start + len. A negative len puts the caret
            // before the anchor.
            SetSelection(start, start + len);
        }

        public void SelectAll()
        {
            // Anchor at 0 and caret at the end.
            if (document != null) SetSelection(0, document.Length);
        }

        /// <summary>Sets the anchor and caret offsets, clipped to the document.</summary>
        public void SetSelection(int anchorOffset, int leadOffset)
        {
            // Clears the typing style and the remembered x. The caret starts in its visible phase,
            // so it shows at once after a move.
            if (document == null) return;
            anchor = document.CreatePosition(anchorOffset);
            lead = document.CreatePosition(leadOffset);
            typingStyle = null;
            caretX = -1;
            caretOn = true;
            Invalidate();
            ScrollToCaret();
            CheckSelection();
        }

        /// <summary>Moves the caret, keeping the anchor when extending.</summary>
        internal void MoveCaret(int offset, bool extend)
        {
            // SetSelection clears caretX, so it is saved and put back; moving up and down then
            // keeps the same column. With extend, the anchor stays and only the caret moves.
            float x = caretX;
            SetSelection(extend ? anchor.Offset : offset, offset);
            caretX = x;
        }

        private void CheckSelection()
        {
            // Moves that keep both offsets, such as a click on the caret, raise no event.
            if (SelectionStart == lastStart && SelectionEnd == lastEnd) return;
            lastStart = SelectionStart;
            lastEnd = SelectionEnd;
            OnSelectionChanged(EventArgs.Empty);
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null) SelectionChanged(this, e);
        }

        /// <summary>The selected part of the document; its ToString is the selected text.</summary>
        public Document Selection()
        {
            // An empty document stands for no selection when there is no document.
            if (document == null) return new Document();
            return document.Subdocument(SelectionStart, SelectionLength);
        }

        public void ReplaceSelection(string text)
        {
            if (document == null) return;
            // The new text takes the typing style and the style of the line at the selection
            // start, so typed text looks like what surrounds it.
            ReplaceSelection(new Document(TypingStyle, LineStyleAt(SelectionStart), text));
        }

        public void ReplaceSelection(DocumentGraphic graphic)
        {
            if (document == null) return;
            ReplaceSelection(new Document(TypingStyle, LineStyleAt(SelectionStart), graphic));
        }

        /// <summary>Replaces the selection with a copy of doc and puts the caret after it.</summary>
        public void ReplaceSelection(Document doc)
        {
            // A null doc only deletes the selection; this is what Cut uses.
            if (document == null) return;
            // The typing style is read before the edit and put back after it. The positions are
            // set directly, not through SetSelection, which would clear it, so a style chosen for
            // typing lasts across keystrokes.
            ReadonlyHashtable style = typingStyle;
            int start = SelectionStart;
            document.Replace(start, SelectionLength, doc);
            // The caret goes just after the inserted text: replacing 3 characters at 10 with 5
            // leaves it at 15, and with a null doc it stays at 10.
            int end = start + (doc == null ? 0 : doc.Length);
            anchor = document.CreatePosition(end);
            lead = document.CreatePosition(end);
            typingStyle = style;
            ScrollToCaret();
            CheckSelection();
        }

        /// <summary>Finds the text from option.Start; with select, the match is selected and shown.</summary>
        public int Find(string text, FindOption option, bool select)
        {
            // Searches the plain text; a match is selected with the caret after it, which scrolls
            // it into view.
            if (document == null) return -1;
            int found = document.Text.Find(text, option);
            if (found >= 0 && select)
                Select(found, text.Length);
            return found;
        }

        #endregion

        #region styles

        /// <summary>
        /// Attributes of the line that holds offset; requires a document.
        /// </summary>
        private IDictionary LineStyleAt(int offset)
        {
            return document.LineStyle.GetAttributes(document.Text.GetLineIndex(offset)).Attributes;
        }

        /// <summary>The style of typed text: the set one, else that of the character before the caret.</summary>
        private ReadonlyHashtable TypingStyle
        {
            get
            {
                // A set typing style wins. Otherwise, with no selection the style comes from the
                // character before the caret, so typing carries on that style: with the caret at 5
                // it is character 4's. At offset 0, or with a selection, the character at the
                // start is used.
                if (typingStyle != null || document == null) return typingStyle;
                int offset = SelectionStart;
                if (SelectionLength == 0 && offset > 0) offset--;
                return ReadonlyHashtable.From(document.TextStyle.GetAttributes(offset).Attributes);
            }
        }

        /// <summary>The character style at the selection (with no selection, that of typed text).</summary>
        public ReadonlyHashtable CurrentTextStyle
        {
            // Empty only when there is no document. Setting it styles the selected text, or, with
            // nothing selected, only the next typed text.
            get { return TypingStyle ?? ReadonlyHashtable.Empty; }
            set
            {
                if (document == null) return;
                if (SelectionLength > 0)
                    document.SetTextStyles(SelectionStart, SelectionLength, value);
                else
                    typingStyle = ReadonlyHashtable.From(value);
            }
        }

        private TextStyle Current
        {
            // Built new on every read, so every style getter shows the selection's current state.
            get { return new TextStyle(CurrentTextStyle); }
        }

        /// <summary>Sets one style attribute on the selection, or on typed text; a default value removes it.</summary>
        private void SetStyle(StyleFlag flag, object value)
        {
            if (document == null) return;
            // A value equal to the default, such as Bold false, is stored as null, which removes
            // the attribute. Style tables then hold only real changes, and equal looks give equal
            // tables.
            if (object.Equals(value, new TextStyle().Get(flag)))
                value = null;
            // With a selection, only the given attribute changes on the selected text, and the
            // other attributes stay as they are.
            if (SelectionLength > 0)
            {
                document.SetTextStyle(SelectionStart, SelectionLength, flag, value);
                return;
            }
            // ReadonlyHashtable cannot be changed, so the attributes are copied, edited and
            // wrapped again.
            Hashtable h = CurrentTextStyle.ToHashtable();
            if (value == null) h.Remove(flag); else h[flag] = value;
            typingStyle = new ReadonlyHashtable(h);
        }

        public bool Bold
        {
            get { return Current.Bold; }
            set { SetStyle(StyleFlag.Bold, value); }
        }

        public bool Italic
        {
            get { return Current.Italic; }
            set { SetStyle(StyleFlag.Italic, value); }
        }

        /// <summary>0 none, 1 single, 2 double.</summary>
        public byte Underline
        {
            get { return Current.Underline; }
            set { SetStyle(StyleFlag.Underline, value); }
        }

        /// <summary>0 none, 1 single, 2 double.</summary>
        public byte Strikeout
        {
            get { return Current.Strikeout; }
            set { SetStyle(StyleFlag.Strikeout, value); }
        }

        /// <summary>The font size in points.</summary>
        public float EmSize
        {
            get { return Current.EmSize; }
            // Sizes below one point become 1.
            set { SetStyle(StyleFlag.EmSize, Math.Max(1f, value)); }
        }

        /// <summary>Extra room between characters, in points.</summary>
        public float Kerning
        {
            get { return Current.Kerning; }
            set { SetStyle(StyleFlag.Kerning, value); }
        }

        /// <summary>How far the base line is raised, in points.</summary>
        public float BaseLine
        {
            get { return Current.BaseLineOffset; }
            set { SetStyle(StyleFlag.BaseLineOffset, value); }
        }

        public string FontFamily
        {
            // Text with no family set reports the system default font, the same one the RTF writer
            // uses as font 0.
            get { return Current.FontFamily ?? SystemFonts.DefaultFont.FontFamily.Name; }
            set { SetStyle(StyleFlag.FontFamily, value); }
        }

        public Color TextColor
        {
            get { return Current.ForeColor; }
            set { SetStyle(StyleFlag.ForeColor, value); }
        }

        public Color UnderlineColor
        {
            get { return Current.UnderlineColor; }
            set { SetStyle(StyleFlag.UnderlineColor, value); }
        }

        public Color StrikeoutColor
        {
            get { return Current.StrikeoutColor; }
            set { SetStyle(StyleFlag.StrikeoutColor, value); }
        }

        /// <summary>The link of the selected text; null removes it.</summary>
        public object Link
        {
            get { return Current.Link; }
            // An empty string counts as null, so clearing a link field removes the link rather
            // than storing "".
            set { SetStyle(StyleFlag.Link, value is string && (string)value == "" ? null : value); }
        }

        /// <summary>The alignment of the paragraphs of the selection.</summary>
        public TextAlignment TextAlignment
        {
            get
            {
                // The alignment comes from the line at the selection start alone, even when the
                // selection spans several lines.
                if (document == null) return TextAlignment.Natural;
                return new LineStyle(LineStyleAt(SelectionStart)).ParagraphStyle;
            }
            set
            {
                // Every line the selection touches gets the alignment, even with an empty
                // selection.
                if (document != null)
                    document.SetLineStyle(SelectionStart, SelectionLength, LineStyleFlag.ParagraphStyle, value);
            }
        }

        /// <summary>Follows the link of the text at offset: raises LinkClicked, else opens it. False when there is none.</summary>
        public bool FollowLink(int offset)
        {
            // Offsets outside the text, such as the end of the document, have no character and so
            // no link.
            if (document == null || offset < 0 || offset >= document.Length) return false;
            object link = new TextStyle(document.TextStyle.GetAttributes(offset).Attributes).Link;
            if (link == null) return false;
            if (LinkClicked != null)
                LinkClicked(this, new LinkClickedEventArgs(link.ToString()));
            else
            {
                // Errors from starting the link, such as a bad target, are ignored; the link still
                // counts as followed.
                try { System.Diagnostics.Process.Start(link.ToString()); }
                catch (Exception) { }
            }
            return true;
        }

        #endregion

        #region clipboard and undo

        public void Undo()
        {
            if (document != null) document.Undo();
        }

        public void Redo()
        {
            if (document != null) document.Redo();
        }

        /// <summary>Puts the selection on the clipboard as a document, as RTF and as text.</summary>
        public void Copy()
        {
            // The document format keeps full styles for pasting here, RTF serves other programs,
            // and text is given as both Unicode and ANSI.
            if (document == null || SelectionLength == 0) return;
            Document sel = Selection();
            DataObject data = new DataObject();
            data.SetData(Document.DataFormat, sel);
            data.SetData(DataFormats.Rtf, new DocumentWriter().GetRtf(sel));
            data.SetData(DataFormats.UnicodeText, sel.ToString());
            data.SetData(DataFormats.Text, sel.ToString());
            // With true, the data stays on the clipboard after the program exits.
            Clipboard.SetDataObject(data, true);
        }

        public void Cut()
        {
            // Nothing happens with an empty selection, so Cut never clears the clipboard.
            if (document == null || SelectionLength == 0) return;
            Copy();
            // The cast picks the Document overload, and null deletes the selection.
            ReplaceSelection((Document)null);
        }

        /// <summary>Pastes a document, RTF, text or a picture from the clipboard.</summary>
        public void Paste()
        {
            // Tries the richest format first: this control's document, then RTF, then text, then a
            // bitmap.
            if (document == null) return;
            IDataObject data = Clipboard.GetDataObject();
            if (data == null) return;
            // RTF is read only when no document is on the clipboard; an RTF string that gives no
            // document falls through to text.
            Document doc = data.GetData(Document.DataFormat) as Document;
            if (doc == null && data.GetDataPresent(DataFormats.Rtf))
            {
                string rtf = data.GetData(DataFormats.Rtf) as string;
                if (rtf != null) doc = RtfReader.GetDocument(rtf);
            }
            if (doc != null)
                ReplaceSelection(doc);
            else if (data.GetDataPresent(DataFormats.UnicodeText) || data.GetDataPresent(DataFormats.Text))
                ReplaceSelection((data.GetData(DataFormats.UnicodeText) ?? data.GetData(DataFormats.Text)) as string);
            else if (data.GetDataPresent(DataFormats.Bitmap))
            {
                Image img = data.GetData(DataFormats.Bitmap) as Image;
                if (img != null) ReplaceSelection(new ImageGraphic(img));
            }
        }

        #endregion

        #region painting

        protected override void PaintView(Graphics g, Rectangle viewClip)
        {
            // The background is filled even with no document, so the control never shows stale
            // pixels.
            using (Brush b = new SolidBrush(BackColor))
                g.FillRectangle(b, viewClip);
            if (ui.Document == null) return;
            // The layout is drawn from (0, 0), so the graphics and the clip are moved by the
            // margin; the transform is undone at the end.
            g.TranslateTransform(Margin, Margin);
            RectangleF clip = viewClip;
            clip.Offset(-Margin, -Margin);
            PaintUIEventArg e = new PaintUIEventArg(g, clip);
            e.SelectionStart = SelectionStart;
            e.SelectionEnd = SelectionEnd;
            // The selection is light blue with focus and grey without.
            e.SelectionBack = Focused ? Color.FromArgb(173, 214, 255) : Color.FromArgb(220, 220, 220);
            ui.Paint(e);
            // The caret is drawn only when focused and in the on phase of the blink.
            if (Focused && caretOn)
            {
                RectangleF caret = CaretBounds();
                using (Pen p = new Pen(ForeColor))
                    g.DrawLine(p, caret.X, caret.Y, caret.X, caret.Bottom);
            }
            g.TranslateTransform(-Margin, -Margin);
        }

        /// <summary>The caret's line in layout coordinates.</summary>
        private RectangleF CaretBounds()
        {
            RectangleF tight, line;
            // The x comes from the character at the caret and the y and height from its line, so
            // the caret spans the full line height.
            ui.GetNextChar(lead.Offset, out tight, out line);
            return new RectangleF(tight.X, line.Y, 1, line.Height);
        }

        private void InvalidateCaret()
        {
            if (ui.Document == null || lead == null) return;
            Rectangle r = Rectangle.Ceiling(CaretBounds());
            r.Offset(Margin, Margin);
            // Widened by 2 pixels each side so that rounding leaves no trace of the old caret.
            r.Inflate(2, 0);
            Invalidate(ToControl(r));
        }

        /// <summary>Scrolls the caret into view.</summary>
        public void ScrollToCaret()
        {
            // Needs a handle; before one exists there is no view to scroll.
            if (ui.Document == null || lead == null || !IsHandleCreated) return;
            Rectangle r = Rectangle.Ceiling(CaretBounds());
            r.Offset(Margin, Margin);
            ScrollToVisible(r);
        }

        #endregion

        #region input

        /// <summary>The document offset under a point of the control.</summary>
        public int HitTest(Point controlPoint)
        {
            // Turns control coordinates into view coordinates, then into layout coordinates by
            // taking off the margin.
            Point p = ToView(controlPoint);
            return ui.HitTest(new PointF(p.X - Margin, p.Y - Margin));
        }

        /// <summary>Where the caret is, in control coordinates.</summary>
        public Point CaretLocation
        {
            get
            {
                RectangleF r = CaretBounds();
                // The bottom left of the caret in control coordinates, so a keyboard context menu
                // opens just below the caret.
                return ToControl(new Rectangle((int)r.X + Margin, (int)r.Bottom + Margin, 0, 0)).Location;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                // These keys would otherwise move focus or close dialogs; marking them as input
                // sends them to OnKeyDown.
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Tab: case Keys.Enter:
                case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys that event handlers leave alone go to DefaultTextManager.ProcessKey, and a true
            // result marks them as handled.
            if (!e.Handled && document != null && DefaultTextManager.ProcessKey(this, e.KeyData))
                e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Control characters are skipped here; each other character replaces the selection
            // with the typing style.
            if (!e.Handled && document != null && !char.IsControl(e.KeyChar))
            {
                ReplaceSelection(e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Takes focus even with no document, so the control stays keyboard-reachable.
            Focus();
            if (document == null) return;
            int offset = HitTest(e.Location);
            if (e.Button == MouseButtons.Left)
            {
                // A Ctrl-click on a link follows it. Without a link the click goes on as a normal
                // click.
                if ((ModifierKeys & Keys.Control) != 0 && FollowLink(offset))
                    return;
                if (e.Clicks == 2)
                {
                    // A double click selects the word around the click. end is the next word
                    // boundary forward. start searches back from offset + 1, so a click on a
                    // word's first letter still finds that word's start. Min keeps start no later
                    // than the click, and a click at offset 0 starts at 0.
                    int end = ui.NextOffset(offset, true, ScriptMove.Word);
                    int start = offset > 0 ? ui.NextOffset(Math.Min(offset + 1, document.Length), false, ScriptMove.Word) : 0;
                    SetSelection(Math.Min(start, offset), end);
                    return;
                }
                // Shift extends from the old anchor. Capture keeps the mouse moves coming for the
                // drag even outside the control.
                MoveCaret(offset, (ModifierKeys & Keys.Shift) != 0);
                selecting = true;
                Capture = true;
            }
            else if (e.Button == MouseButtons.Right && (offset < SelectionStart || offset > SelectionEnd))
                SetSelection(offset, offset);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While dragging, the anchor stays put and the caret follows the mouse.
            if (selecting && document != null)
                MoveCaret(HitTest(e.Location), true);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button ends the drag; a right button release then asks for the context menu at
            // the pointer.
            selecting = false;
            if (e.Button == MouseButtons.Right)
                OnContextMenuEvent(new ContextMenuEventArgs(ContextMenuReason.Mouse, this, e.Location));
        }

        /// <summary>Called when a context menu is asked for, by the right button or the menu key.</summary>
        protected virtual void OnContextMenuEvent(ContextMenuEventArgs cmea)
        {
        }

        internal void ContextMenuByKey()
        {
            // With no pointer position, the menu opens at the caret.
            OnContextMenuEvent(new ContextMenuEventArgs(ContextMenuReason.Keyboard, this, CaretLocation));
        }

        /// <summary>The x the caret keeps while moving up and down.</summary>
        internal float CaretX
        {
            // Falls back to the caret's present x when none is remembered.
            get { return caretX >= 0 ? caretX : CaretBounds().X; }
            set { caretX = value; }
        }

        internal RectangleF CaretLine
        {
            get { return CaretBounds(); }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Shows the caret at once and starts blinking; Invalidate repaints the selection in
            // its focused colour.
            base.OnGotFocus(e);
            caretOn = true;
            caretTimer.Start();
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Stops blinking; the repaint removes the caret and greys the selection.
            caretTimer.Stop();
            Invalidate();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the timer's ticks and frees the layout along with the control.
                caretTimer.Dispose();
                ui.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
