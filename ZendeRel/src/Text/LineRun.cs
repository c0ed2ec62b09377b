/*
 * Lays out one line of a document from its shaped runs, kept in logical order in LogicalSummary.
 * It measures tab advances, break flags and height, and wraps the line into rows that have their
 * own alignment or justification. It answers hit tests, caret stops, character boxes and selection
 * boxes, and it paints glyphs, underlines, strikeouts, embedded graphics, or characters along a
 * curve. Measuring comes first: LineWrap needs LogAttrs from GetLogAttr and each run's
 * LogicalWidths. Every geometry call reorders a copy of the runs by bidi level through VisualRuns
 * and leaves that copy on the shared ScriptAnalysisEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using NScribe;
using NScribe.Rendering;

using ZendeRel.Controls;
using ZendeRel.Utils;

namespace ZendeRel.Text
{
    /// <summary>
    /// The layout of one line: a logical line of the document (a paragraph), or, when wrapping,
    /// one of the rows it is wrapped into (SubLines). x values passed in and out count from the
    /// line's start without Indent; offsets count from the start of Frag.
    /// </summary>
    public class LineRun
    {
        public Fragment Frag;
        /// <summary>
        /// True for a document line and false for a row made by MakeSub; only logical lines take
        /// Indent from the Style setter, and only rows may end before a trailing space in
        /// LastLineOffset.
        /// </summary>
        private readonly bool logical;
        private LineStyle style;
        /// <summary>
        /// Each summary holds its own clone of a shaped run, and this class reads and widens those
        /// clones in place.
        /// </summary>
        public ScriptRunSummary[] LogicalSummary;
        /// <summary>
        /// Break and caret-stop flags, one per character of Frag, filled by GetLogAttr; each row
        /// gets a copied slice.
        /// </summary>
        public ScriptLogAttr[] LogAttrs;
        /// <summary>Height above and below the base line.</summary>
        public float Above, Below;
        /// <summary>The width with the tail room for the caret after the last character.</summary>
        public float Width, TailWidth;
        /// <summary>Paragraph indent of the line; LineStart is the alignment shift of a wrapped row.</summary>
        public float Indent, LineStart;
        public float YOffset;
        /// <summary>
        /// A row's TextOffset is its logical line's TextOffset plus the row's start within Frag.
        /// </summary>
        public int TextOffset;
        /// <summary>
        /// For a row, the logical line it was cut from; Copy points copied rows at the copy.
        /// </summary>
        public LineRun LogicalLine;
        /// <summary>The curve a row follows, through its vertical middle; null off a curve.</summary>
        public GraphicsPath MidPath;
        private List<LineRun> subLines;

        public LineRun(Fragment frag, bool logical)
        {
            Frag = frag;
            this.logical = logical;
        }

        public LineStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                // Only a logical line recomputes Indent here; rows get their style and Indent set
                // directly by MakeSub.
                if (logical)
                    Indent = value.FirstLineIndent + value.LineIndent;
            }
        }

        public float LineHeight
        {
            get { return Above + Below; }
        }

        /// <summary>The rows of a wrapped line; null before LineWrap.</summary>
        public IEnumerable<LineRun> SubLines
        {
            get { return subLines; }
        }

        /// <summary>The offset at the end of the line's text, before its line break.</summary>
        public int LastLineOffset
        {
            get
            {
                int n = Frag.Length;
                // A trailing \n is excluded, e.g. "ab\n" gives 2. A wrapped row other than the
                // last row also excludes one trailing white-space character, so the caret stops
                // before the space the row broke after.
                if (n > 0 && (Frag[n - 1] == '\n' || !logical && LogicalLine != null &&
                    !ReferenceEquals(LogicalLine.subLines[LogicalLine.subLines.Count - 1], this) && char.IsWhiteSpace(Frag[n - 1])))
                    return n - 1;
                return n;
            }
        }

        public LineRun Copy()
        {
            // MemberwiseClone is shallow, so LogicalSummary and LogAttrs stay shared with the
            // original; only MidPath and the rows are copied, and each copied row's LogicalLine
            // points at the new copy.
            LineRun c = (LineRun)MemberwiseClone();
            if (MidPath != null) c.MidPath = (GraphicsPath)MidPath.Clone();
            if (subLines != null)
            {
                c.subLines = new List<LineRun>();
                foreach (LineRun s in subLines)
                {
                    LineRun sc = s.Copy();
                    sc.LogicalLine = c;
                    c.subLines.Add(sc);
                }
            }
            return c;
        }

        private bool RightToLeft
        {
            get { return style != null && style.BidiLevel == BidiLevel.RightToLeft; }
        }

        /// <summary>The runs in visual order (left to right) and their x from the line's start.</summary>
        private ScriptRun[] VisualRuns(ScriptAnalysisEventArgs ea, out float[] xs)
        {
            // Marks this line as the one ea describes; TabsSetup tests this mark.
            ea.Line = this;
            // The reordering works on a clone, so ea.Runs keeps logical order.
            ScriptRun[] runs = (ScriptRun[])ea.Runs.Clone();
            // The highest level and the lowest odd level bound the reversal passes; with no odd
            // level, minOdd stays int.MaxValue and nothing is reversed.
            int max = 0, minOdd = int.MaxValue;
            foreach (ScriptRun r in runs)
            {
                int l = (int)r.A.S.BidiLevel;
                max = Math.Max(max, l);
                if ((l & 1) != 0) minOdd = Math.Min(minOdd, l);
            }
            // Reverses each stretch of runs at or above a level, from the highest to the lowest odd level.
            for (int level = max; level >= minOdd && level > 0; level--)
            {
                for (int i = 0; i < runs.Length; i++)
                {
                    if ((int)runs[i].A.S.BidiLevel < level) continue;
                    int j = i;
                    while (j + 1 < runs.Length && (int)runs[j + 1].A.S.BidiLevel >= level) j++;
                    // E.g. runs A,B,C,D at levels 0,1,2,1 become A,D,C,B: the level-2 pass leaves
                    // C alone and the level-1 pass reverses B through D.
                    Array.Reverse(runs, i, j - i + 1);
                    i = j;
                }
            }
            ea.VisiRuns = runs;
            // xs[i] is the total width of the runs left of run i; e.g. widths 10, 5 and 7 give 0,
            // 10 and 15.
            xs = new float[runs.Length];
            float x = 0;
            for (int i = 0; i < runs.Length; i++)
            {
                xs[i] = x;
                x += runs[i].Width;
            }
            return runs;
        }

        private float ContentWidth(ScriptRun[] runs)
        {
            float w = 0;
            foreach (ScriptRun r in runs) w += r.Width;
            return w;
        }

        #region measuring

        /// <summary>Sets the advance of each tab to reach the next tab stop, starting at x.</summary>
        public void TabsSetup(ScriptAnalysisEventArgs ea, int x)
        {
            // pos includes the caller's x and the indent, because NextTab is given that full x;
            // start lets Width come out relative to the line.
            float pos = x + Indent, start = pos;
            foreach (ScriptRunSummary s in LogicalSummary)
            {
                ScriptRun r = s.Run;
                // Only control runs without an embedded object are remeasured: their width is
                // rebuilt from their characters, with each tab stretched to the next stop. Other
                // runs just advance pos.
                if (r.ControlRun && r.DocObject == null)
                {
                    r.Width = 0;
                    for (int c = 0; c < r.FragLength; c++)
                    {
                        // LogClust maps a character to its glyph, so the tab's glyph advance and
                        // character width change together.
                        int g = r.LogClust[c];
                        if (Frag[r.FragOffset + c] == '\t')
                        {
                            // A run without an average character width passes 6 to NextTab.
                            float avg = r.AvgCharWidth > 0 ? r.AvgCharWidth : 6f;
                            // E.g. at pos 30 with the next stop at 48, the tab gets an advance of
                            // 18.
                            r.Advances[g] = style.NextTab(pos, avg) - pos;
                            r.LogicalWidths[c] = r.Advances[g];
                        }
                        pos += r.LogicalWidths[c];
                        r.Width += r.LogicalWidths[c];
                    }
                }
                else
                    pos += r.Width;
            }
            // Width is the content plus the caret's tail room, e.g. 120 of content and TailWidth 4
            // give 124.
            Width = pos - start + TailWidth;
            // When ea is marked with this line, its Runs are cleared after the widths have
            // changed.
            if (ea.Line == this)
                ea.Runs = null;
        }

        /// <summary>Finds where the line may break, per stretch of one script.</summary>
        public void GetLogAttr(ScriptAnalysisEventArgs ea)
        {
            // One entry per character of Frag; each Script.Break call writes at its stretch's
            // first offset.
            LogAttrs = new ScriptLogAttr[Frag.Length];
            for (int i = 0; i < LogicalSummary.Length; )
            {
                ScriptRun first = LogicalSummary[i].Run;
                int j = i;
                while (j + 1 < LogicalSummary.Length && LogicalSummary[j + 1].Run.A.Equals(first.A)) j++;
                ScriptRun last = LogicalSummary[j].Run;
                int len = last.FragOffset + last.FragLength - first.FragOffset;
                // Stretches of zero length are skipped.
                if (len > 0)
                    Script.Break(Frag.Array, Frag.Offset + first.FragOffset, len, first.A, LogAttrs, first.FragOffset);
                i = j + 1;
            }
        }

        /// <summary>Takes the height of the line from its runs.</summary>
        public void GetHeight()
        {
            // A line without runs keeps its current Above and Below.
            if (LogicalSummary == null || LogicalSummary.Length == 0) return;
            Above = Below = 0;
            foreach (ScriptRunSummary s in LogicalSummary)
            {
                // Above and Below are separate maxima, so the line can be taller than any single
                // run.
                Above = Math.Max(Above, s.Run.Ascent);
                Below = Math.Max(Below, s.Run.Descent);
            }
        }

        #endregion

        #region wrapping

        /// <summary>Breaks the line into rows no wider than width.</summary>
        public void LineWrap(ScriptAnalysisEventArgs ea, float width, LineBreak lineBreak)
        {
            // Each call rebuilds the rows from scratch.
            subLines = new List<LineRun>();
            int n = Frag.Length;
            // cw holds each character's width by its offset in Frag, gathered from all runs, so
            // FindBreak can walk the line in one array.
            float[] cw = new float[n];
            foreach (ScriptRunSummary s in LogicalSummary)
                for (int c = 0; c < s.Run.FragLength; c++)
                    cw[s.Run.FragOffset + c] = s.Run.LogicalWidths[c];
            int start = 0;
            bool first = true;
            while (true)
            {
                // Room for the row: only the first row also loses the first-line indent.
                float avail = width - style.LineIndent - (first ? style.FirstLineIndent : 0);
                int end = FindBreak(cw, start, avail, lineBreak);
                // FindBreak always returns past start while characters remain, so the loop ends;
                // an empty line gives one empty row.
                bool last = end >= n;
                subLines.Add(MakeSub(ea, start, end, first, last, width));
                if (last) break;
                start = end;
                first = false;
            }
            ea.Line = null;
        }

        private bool CanBreakBefore(int i)
        {
            // Expects i >= 1. A break is allowed where the script marks one, or before the first
            // non-space after white space; e.g. in "a  b" it is allowed before b but not between
            // the spaces.
            return LogAttrs[i].SoftBreak || char.IsWhiteSpace(Frag[i - 1]) && !char.IsWhiteSpace(Frag[i]);
        }

        /// <summary>The end of the row that starts at start.</summary>
        private int FindBreak(float[] cw, int start, float avail, LineBreak lineBreak)
        {
            // lastBreak is the latest break opportunity; overflow marks a first word too wide for
            // the row, which then runs on to the next break.
            int n = Frag.Length, lastBreak = -1;
            // MaskValue keeps the mode (Word or Char) and drops the flag bits above it.
            bool byWord = (lineBreak & LineBreak.MaskValue) == LineBreak.Word, overflow = false;
            float x = 0;
            for (int i = start; i < n; i++)
            {
                if (i > start && CanBreakBefore(i))
                {
                    // After an overflow the row ends at the first break, however wide it has
                    // become.
                    if (overflow) return i;
                    lastBreak = i;
                }
                // White space may hang past the end of the row.
                if (!char.IsWhiteSpace(Frag[i]) && x + cw[i] > avail && i > start && !overflow)
                {
                    // In Word mode the row ends at the last break; e.g. "aa bb" with characters 1
                    // wide and avail 4 breaks at 3, before bb, with the space hanging.
                    if (byWord && lastBreak > start) return lastBreak;
                    // With AtLeastOneWordFlag a word without an earlier break is kept whole and
                    // overflows; otherwise the row is cut at a character stop.
                    if (byWord && (lineBreak & LineBreak.AtLeastOneWordFlag) != 0)
                        overflow = true;
                    else
                    {
                        // Steps back from the overflowing character to a cluster boundary, but
                        // never below start+1, so each row holds at least one character.
                        int b = i;
                        while (b > start + 1 && !LogAttrs[b].CharStop) b--;
                        return b;
                    }
                }
                x += cw[i];
            }
            // The rest fits, so the row ends at the line's end.
            return n;
        }

        private LineRun MakeSub(ScriptAnalysisEventArgs ea, int s, int e, bool first, bool last, float width)
        {
            LineRun sub = new LineRun(Frag.Sub(s, e - s), false);
            sub.LogicalLine = this;
            // The style field is set instead of the Style property; the row's indent is the line
            // indent, plus the first-line indent on the first row only.
            sub.style = style;
            sub.Indent = style.LineIndent + (first ? style.FirstLineIndent : 0);
            sub.TailWidth = TailWidth;
            sub.TextOffset = TextOffset + s;
            sub.LogAttrs = new ScriptLogAttr[e - s];
            // The row's break flags are a copy of the slice s..e.
            Array.Copy(LogAttrs, s, sub.LogAttrs, 0, e - s);
            List<ScriptRunSummary> list = new List<ScriptRunSummary>();
            foreach (ScriptRunSummary ps in LogicalSummary)
            {
                ScriptRun p = ps.Run;
                // rs..re is the part of the run inside the row; runs wholly outside are skipped.
                int rs = Math.Max(s, p.FragOffset), re = Math.Min(e, p.FragOffset + p.FragLength);
                if (rs >= re) continue;
                ScriptRun r;
                if (rs == p.FragOffset && re == p.FragOffset + p.FragLength)
                {
                    // A run wholly inside the row is cloned with its own Advances and
                    // LogicalWidths, so TabsSetup and Justify on the row leave the logical line's
                    // widths unchanged; its offset is then moved to count from the row's start.
                    r = p.Clone(sub, true);
                    r.FragOffset -= s;
                }
                else
                {
                    // A run cut by the break is shaped again for its part.
                    r = new ScriptRun(sub);
                    r.FragOffset = rs - s;
                    r.FragLength = re - rs;
                    r.DocObject = p.DocObject;
                    r.Style = p.Style;
                    r.A = p.A;
                    r.ControlRun = p.ControlRun;
                    r.ShapePlace(ea);
                    r.GetLogicalWidths();
                }
                list.Add(r.ToSummary());
            }
            sub.LogicalSummary = list.ToArray();
            // The logical line's height is copied first, so an empty row keeps it; GetHeight
            // replaces it when the row has runs.
            sub.Above = Above;
            sub.Below = Below;
            sub.GetHeight();
            // Tab advances are recomputed for the row starting at x 0, which also sets the row's
            // Width.
            sub.TabsSetup(ea, 0);
            // Alignment in the room left by the indent, without the white space at the row's end.
            float used = sub.Width - sub.TailWidth;
            for (int i = e - s - 1; i >= 0 && char.IsWhiteSpace(sub.Frag[i]); i--)
                used -= CharWidth(sub, i);
            // E.g. width 200, indent 10 and used 94 give room 96: Right sets LineStart to 96 and
            // Center sets it to 48.
            float room = width - sub.Indent - used;
            TextAlignment align = style.ParagraphStyle;
            if (align == TextAlignment.Natural)
                align = RightToLeft ? TextAlignment.Right : TextAlignment.Left;
            if (align == TextAlignment.Right)
                sub.LineStart = room;
            else if (align == TextAlignment.Center)
                sub.LineStart = room / 2;
            else if (align == TextAlignment.Justified && !last)
                sub.Justify(room);
            // A row wider than its room starts at 0 instead of left of its indent.
            if (sub.LineStart < 0) sub.LineStart = 0;
            return sub;
        }

        private static float CharWidth(LineRun line, int i)
        {
            // Finds the run holding character i and gives 0 when none holds it.
            foreach (ScriptRunSummary s in line.LogicalSummary)
                if (i >= s.Run.FragOffset && i < s.Run.FragOffset + s.Run.FragLength)
                    return s.Run.LogicalWidths[i - s.Run.FragOffset];
            return 0;
        }

        /// <summary>Spreads the room over the spaces inside the row.</summary>
        private void Justify(float room)
        {
            int end = Frag.Length;
            while (end > 0 && char.IsWhiteSpace(Frag[end - 1])) end--;
            int spaces = 0;
            for (int i = 0; i < end; i++)
                if (Frag[i] == ' ') spaces++;
            // With no spaces or no room the row is left unchanged.
            if (spaces == 0 || room <= 0) return;
            // E.g. room 12 over 3 spaces adds 4 to each space.
            float add = room / spaces;
            foreach (ScriptRunSummary s in LogicalSummary)
            {
                ScriptRun r = s.Run;
                for (int c = 0; c < r.FragLength && r.FragOffset + c < end; c++)
                    if (Frag[r.FragOffset + c] == ' ' && r.DocObject == null)
                    {
                        r.Advances[r.LogClust[c]] += add;
                        r.LogicalWidths[c] += add;
                        r.Width += add;
                        Width += add;
                    }
            }
        }

        #endregion

        #region hit testing and geometry

        /// <summary>The character at x and 1 in trailing when x is on its trailing half.</summary>
        public int XToCP(ScriptAnalysisEventArgs ea, float x, out int trailing)
        {
            float[] xs;
            ScriptRun[] runs = VisualRuns(ea, out xs);
            // x is made relative to the content, after the indent.
            x -= Indent;
            trailing = 0;
            int cp = 0;
            // A line without runs answers offset 0.
            if (runs.Length == 0)
                return 0;
            bool found = false;
            for (int i = 0; i < runs.Length && !found; i++)
            {
                // The first run also takes an x left of its start, clamped to 0, so a click in the
                // margin lands on it.
                if (x < xs[i] + runs[i].Width && (x >= xs[i] || i == 0))
                {
                    cp = runs[i].FragOffset + runs[i].XtoCP(Math.Max(0, x - xs[i]), out trailing);
                    found = true;
                }
            }
            if (!found)
            {
                // Past the last visual run, right-to-left gives the leading edge of the run's
                // first character and left-to-right gives the trailing edge of its last character.
                ScriptRun r = runs[runs.Length - 1];
                cp = r.RightToLeft ? r.FragOffset : r.FragOffset + r.FragLength - 1;
                trailing = r.RightToLeft ? 0 : 1;
            }
            // The caret never goes after the line break; e.g. for "ab\n", cp 2 with trailing 1
            // becomes cp 2 with trailing 0.
            if (cp + trailing > LastLineOffset)
            {
                cp = LastLineOffset;
                trailing = 0;
            }
            return cp;
        }

        /// <summary>The next caret stop after (or before) the offset; may pass the line's ends by one.</summary>
        public int NextOffset(int offset, bool forward, ScriptMove move)
        {
            int n = Frag.Length;
            if (forward)
            {
                // Forward scans from offset+1 to the next stop, capped at Frag.Length.
                int i = offset + 1;
                while (i < n && !IsStop(i, move)) i++;
                return Math.Min(i, n);
            }
            else
            {
                int i = offset - 1;
                while (i > 0 && !IsStop(i, move)) i--;
                return i;
            }
        }

        private bool IsStop(int i, ScriptMove move)
        {
            // Without break flags, or past their end, every offset is a stop.
            if (LogAttrs == null || i >= LogAttrs.Length) return true;
            switch (move)
            {
                case ScriptMove.Cluster: return LogAttrs[i].CharStop;
                // Word moves also stop at the end of the line's text, before its break.
                case ScriptMove.Word: return LogAttrs[i].WordStop || i == LastLineOffset;
                default: return true;
            }
        }

        /// <summary>
        /// The box of the character at offset: x of its leading edge, its signed width toward the
        /// trailing edge, its top below the line's top and its height.
        /// </summary>
        public void GetCharBoxInfo(ScriptAnalysisEventArgs ea, int offset, out float x, out float width,
            out float dy, out float height)
        {
            float[] xs;
            ScriptRun[] runs = VisualRuns(ea, out xs);
            for (int i = 0; i < runs.Length; i++)
            {
                ScriptRun r = runs[i];
                if (offset < r.FragOffset || offset >= r.FragOffset + r.FragLength) continue;
                // a is the leading edge and b the trailing edge, so width is negative in a
                // right-to-left run.
                float a = r.CPtoX(offset - r.FragOffset, false), b = r.CPtoX(offset - r.FragOffset, true);
                x = xs[i] + a;
                width = b - a;
                // dy sets a run with a smaller ascent lower, on the shared base line.
                dy = Above - r.Ascent;
                height = r.Ascent + r.Descent;
                return;
            }
            // An offset inside no run gets a zero-width box with the full line height, at the
            // content's end, or at 0 for a negative offset or a right-to-left line.
            x = offset < 0 || RightToLeft ? 0 : ContentWidth(runs);
            width = 0;
            dy = 0;
            height = LineHeight;
        }

        /// <summary>Adds the boxes of the selected part of the line; x and y are the line's origin.</summary>
        public void GetSelectionRegion(ScriptAnalysisEventArgs ea, float x, float y, int selStart, int selEnd,
            TextSelectionArea area)
        {
            // The selection is clipped to the line; if nothing is left, nothing is added.
            int s = Math.Max(0, selStart), e = Math.Min(Frag.Length, selEnd);
            if (s >= e) return;
            float[] xs;
            ScriptRun[] runs = VisualRuns(ea, out xs);
            x += Indent;
            for (int i = 0; i < runs.Length; i++)
            {
                ScriptRun r = runs[i];
                int rs = Math.Max(s, r.FragOffset), re = Math.Min(e, r.FragOffset + r.FragLength);
                if (rs >= re) continue;
                // The box spans from the leading edge of the first selected character to the
                // trailing edge of the last; Min and Abs keep it right in either direction.
                float a = r.CPtoX(rs - r.FragOffset, false), b = r.CPtoX(re - 1 - r.FragOffset, true);
                area.Add(new RectangleF(x + xs[i] + Math.Min(a, b), y, Math.Abs(b - a), LineHeight));
            }
            // A selected line break shows as the tail room after the line.
            if (e == Frag.Length && e > LastLineOffset)
                area.Add(new RectangleF(x + ContentWidth(runs), y, Math.Max(TailWidth, 1), LineHeight));
        }

        #endregion

        #region painting

        public void Paint(ScriptAnalysisEventArgs ea, float x, float y, RectangleF clip, int selStart, int selEnd,
            Color selBack)
        {
            // A line on a curve is drawn only by PaintOnCurve, without selection or decoration
            // lines.
            if (MidPath != null)
            {
                PaintOnCurve(ea, x);
                return;
            }
            // The selection is filled first so text draws over it; a fully transparent colour
            // skips it.
            if (selStart < selEnd && selBack.A > 0)
            {
                TextSelectionArea area = new TextSelectionArea();
                GetSelectionRegion(ea, x, y, selStart, selEnd, area);
                Graphics g = ea.Graphics.Graphics;
                using (Brush b = new SolidBrush(selBack))
                    foreach (RectangleF r in area)
                        g.FillRectangle(b, r);
            }
            float[] xs;
            ScriptRun[] runs = VisualRuns(ea, out xs);
            float left = x + Indent, baseline = y + Above;
            for (int i = 0; i < runs.Length; i++)
            {
                ScriptRun r = runs[i];
                // First pass: glyphs of text runs only; control runs and embedded objects draw no
                // glyphs.
                if (!r.ControlRun && r.DocObject == null && r.FragLength > 0)
                    r.Paint(ea, left + xs[i], baseline, TextColor(ea, r));
            }
            Graphics gr = ea.Graphics.Graphics;
            for (int i = 0; i < runs.Length; i++)
            {
                ScriptRun r = runs[i];
                if (r.DocObject != null)
                {
                    // An embedded object stands on the base line, Ascent high and as wide as its
                    // run.
                    r.DocObject.Graphic.Paint(gr, new RectangleF(left + xs[i], baseline - r.Ascent, r.Width, r.Ascent));
                    continue;
                }
                if (r.ControlRun || r.Width <= 0) continue;
                Color text = TextColor(ea, r);
                // Line thickness grows with the font at 1/16 of ascent plus descent, at least 1;
                // e.g. 40 gives 2.5.
                float thick = Math.Max(1f, (r.FontAscent + r.Descent) / 16f);
                // A link without its own underline is drawn with a single one.
                byte underline = r.Style.Link != null && r.Style.Underline == 0 ? (byte)1 : r.Style.Underline;
                // The underline sits below the shifted base line by the thickness or a third of
                // the descent, whichever is larger.
                float lineY = baseline - r.Shift + Math.Max(thick, r.Descent / 3);
                DrawLines(gr, underline, r.Style.UnderlineColor.IsEmpty ? text : r.Style.UnderlineColor,
                    left + xs[i], lineY, r.Width, thick);
                // The strikeout sits a third of the font's ascent above the shifted base line.
                DrawLines(gr, r.Style.Strikeout, r.Style.StrikeoutColor.IsEmpty ? text : r.Style.StrikeoutColor,
                    left + xs[i], baseline - r.Shift - r.FontAscent / 3, r.Width, thick);
            }
        }

        private static Color TextColor(ScriptAnalysisEventArgs ea, ScriptRun r)
        {
            // The run's own colour comes first, then blue for links, then the paint's text colour,
            // and black when that is empty.
            if (!r.Style.ForeColor.IsEmpty) return r.Style.ForeColor;
            if (r.Style.Link != null) return Color.Blue;
            return ea.TextColor.IsEmpty ? Color.Black : ea.TextColor;
        }

        /// <summary>Draws a single (1) or double (2) line.</summary>
        private static void DrawLines(Graphics g, byte count, Color color, float x, float y, float width, float thick)
        {
            if (count == 0) return;
            using (Pen p = new Pen(color, thick))
            {
                g.DrawLine(p, x, y, x + width, y);
                // The second line of a double sits two thicknesses below the first.
                if (count > 1)
                    g.DrawLine(p, x, y + thick * 2, x + width, y + thick * 2);
            }
        }

        /// <summary>Draws each character upright on MidPath, starting x along it.</summary>
        private void PaintOnCurve(ScriptAnalysisEventArgs ea, float x)
        {
            float[] xs;
            ScriptRun[] runs = VisualRuns(ea, out xs);
            using (PathCrawler crawler = new PathCrawler(MidPath))
            {
                // done is the path position of the last glyph drawn; each MoveNext gets the
                // distance from there to the next glyph's middle.
                float done = 0;
                for (int i = 0; i < runs.Length; i++)
                {
                    ScriptRun r = runs[i];
                    if (r.ControlRun || r.DocObject != null) continue;
                    float gx = x + Indent + xs[i];
                    for (int g = 0; g < r.Advances.Length; g++)
                    {
                        // Glyphs are placed by their middle, e.g. a glyph at 20 with advance 8 is
                        // centred at 24.
                        float adv = r.Advances[g], mid = gx + adv / 2;
                        gx += adv;
                        int c = 0;
                        while (c < r.FragLength && r.LogClust[c] != g) c++;
                        if (c == r.FragLength || adv <= 0) continue;
                        // Drawing stops when the path runs out.
                        if (!crawler.MoveNext(mid - done)) return;
                        done = mid;
                        PointF p = crawler.CurrentPoint;
                        SizeF t = crawler.CurrentTangent;
                        GdiGraphics gdi = ea.Graphics.GdiGraphics;
                        GdiFont font = ea.FontCache.GetFont(gdi, r.Style);
                        ea.Graphics.Select(font);
                        ea.Graphics.Select(TextColor(ea, r));
                        Matrix old = gdi.Transform, m = old.Clone();
                        m.Translate(p.X, p.Y);
                        // Rotates by the tangent's angle in degrees so the character follows the
                        // curve; the old transform is restored after each character.
                        m.Rotate((float)(Math.Atan2(t.Height, t.Width) * 180 / Math.PI));
                        gdi.Transform = m;
                        // -adv/2 centres the character on the point, and the y places the line's
                        // middle on the path with the run's base-line shift.
                        gdi.ETextOut(-adv / 2, -LineHeight / 2 + Above - r.Shift - r.FontAscent,
                            Frag.Array, Frag.Offset + r.FragOffset + c, 1, null);
                        gdi.Transform = old;
                    }
                }
            }
        }

        #endregion
    }
}
