using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using GNUstep.AppKit;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI.Text;

namespace MineTro.GUI
{
    /// <summary>
    /// Sizes each branch to what it shows (text within its maximum width, enclosed image, task
    /// marks, indicators, outline number) and places branches from the root by the map's
    /// spacings, ordering mode and layout assistance mode. Map units are pixels at 100% zoom.
    /// </summary>
    internal static class MapLayout
    {
        internal const float MarkSize = 14;
        static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

        internal static StringFormat Format
        {
            get
            {
                StringFormat f = new StringFormat(StringFormat.GenericTypographic);
                f.Alignment = StringAlignment.Center;
                f.FormatFlags &= ~StringFormatFlags.NoWrap;
                return f;
            }
        }

        // --- Visibility -------------------------------------------------------------------

        static int Depth(NMMapBranch b)
        {
            int d = 0;
            for (NMMapBranch p = b.Parent(); p != null; p = p.Parent()) d++;
            return d;
        }

        /// <summary>The children drawn: none of a collapsed branch, none below the hide level
        /// (a hide level h hides the h deepest levels of the map).</summary>
        internal static IEnumerable<NMMapBranch> ShownChildren(NMMapBranch b)
        {
            NMMap m = b.Map();
            int h = m == null ? 0 : m.BranchHideLevel();
            if (b.ChildrenHidden() || h > 0 && Depth(b) + 1 > m.Root().GetMaximumBranchLevel() - h)
                return new NMMapBranch[0];
            return b.Children().Cast<NMMapBranch>();
        }

        /// <summary>The branches drawn, parents first.</summary>
        internal static IEnumerable<NMMapBranch> Shown(NMMapBranch b)
        {
            yield return b;
            foreach (NMMapBranch c in ShownChildren(b))
                foreach (NMMapBranch d in Shown(c)) yield return d;
        }

        internal static IEnumerable<NMMapBranch> Shown(NMMap m) { return Shown(m.Root()); }

        /// <summary>The graphic that stands for a branch in the selection.</summary>
        internal static NMGraphic Handle(NMMapBranch b)
        {
            return b.MainGraphic() is NMFlexiBranch ? b.MainGraphic() : b.EnclosedTextArea();
        }

        internal static bool LeftOfParent(NMMapBranch b)
        {
            NMMapBranch p = b.Parent();
            return p != null && Center(b.MainGraphic().Frame).X < Center(p.MainGraphic().Frame).X;
        }

        internal static PointF Center(RectangleF r) { return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2); }

        // --- Text -------------------------------------------------------------------------

        internal static NSDictionary Attributes(NSAttributedString s)
        {
            if (s == null || s.Length() == 0) return null;
            NSRange r = new NSRange();
            return s.AttributesAtIndexEffectiveRange(0, ref r);
        }

        internal static Font FontOf(NMTextArea t) { return FirstFont(t.Text()); }

        /// <summary>The font of the text's first run.</summary>
        internal static Font FirstFont(NSAttributedString s) { return FontOfRun(Attributes(s)); }

        /// <summary>The font of a run with these attributes, underlined and struck out as they say.</summary>
        internal static Font FontOfRun(NSDictionary a)
        {
            NSFont f = a == null ? null : a.ObjectForKey(new NSString("NSFont")) as NSFont;
            Font font = FontManager.GetFont(f);
            FontStyle lines = (a != null && a.ObjectForKey(new NSString("NSUnderline")) != null ? FontStyle.Underline : 0)
                | (a != null && a.ObjectForKey(new NSString("NSStrikethrough")) != null ? FontStyle.Strikeout : 0);
            if (lines == 0) return font;
            using (font) return new Font(font, font.Style | lines);
        }

        /// <summary>The format of a text: centred unless its first paragraph is aligned left
        /// (or justified) or right.</summary>
        internal static StringFormat FormatOf(NMTextArea t)
        {
            StringFormat f = Format;
            NSDictionary a = Attributes(t.Text());
            NSParagraphStyle p = a == null ? null : a.ObjectForKey(NSStringDocument.NSParagraphStyleAttributeName) as NSParagraphStyle;
            switch (p == null ? NSTextAlignment.NSCenterTextAlignment : p.Alignment())
            {
                case NSTextAlignment.NSLeftTextAlignment: case NSTextAlignment.NSJustifiedTextAlignment: f.Alignment = StringAlignment.Near; break;
                case NSTextAlignment.NSRightTextAlignment: f.Alignment = StringAlignment.Far; break;
            }
            return f;
        }

        internal static Color ColorOf(NSDictionary a)
        {
            NSColor c = a == null ? null : a.ObjectForKey(new NSString("NSColor")) as NSColor;
            return c == null ? Color.Black : (Color)c;
        }

        /// <summary>A word of one run with the spaces after it, or a picture, where the layout puts
        /// it: X from the point its line is aligned on, Y from the top of the text.</summary>
        internal class Piece { internal string Text; internal Font Font; internal Color Color; internal Image Picture; internal PointF At; }

        /// <summary>A text laid out run by run; disposing it disposes the runs' fonts.</summary>
        internal sealed class TextLayout : IDisposable
        {
            internal readonly List<Piece> Pieces = new List<Piece>();
            internal SizeF Size;
            public void Dispose() { foreach (Font f in Pieces.Select(p => p.Font).Distinct()) f.Dispose(); }
        }

        internal static readonly StringFormat Typographic = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormat.GenericTypographic.FormatFlags | StringFormatFlags.MeasureTrailingSpaces };
        static readonly ConditionalWeakTable<NSTextAttachment, Image> pictures = new ConditionalWeakTable<NSTextAttachment, Image>();

        /// <summary>What a text area shows, laid out: its text, after the outline number on a branch.</summary>
        internal static TextLayout Lay(NMTextArea t, float maxWidth)
        {
            NMMapBranch b = t.Branch();
            string n = b != null && b.EnclosedTextArea() == t ? OutlineNumber(b) : null;
            using (StringFormat f = FormatOf(t)) return Lay(t.Text(), n == null ? "" : n + " ", (int)f.Alignment / 2f, maxWidth);
        }

        /// <summary>Where a text area's lines wrap: a branch's own text at the branch's maximum width
        /// (nowhere when it has none), any other text within its frame.</summary>
        internal static float WrapWidth(NMTextArea t)
        {
            NMMapBranch b = t.Branch();
            return b == null || b.EnclosedTextArea() != t ? t.Frame.Width + 2 : b.TextMaxWidthSet() ? b.TextMaxWidth() : 0;
        }

        /// <summary>Lays out prefix (in the first run's attributes) and s run by run, each in its own
        /// font, style and colour: words wrap within maxWidth (none when 0), pictures stand in their
        /// place on the base line, each line is aligned on its left (align 0), middle (.5) or right (1).</summary>
        internal static TextLayout Lay(NSAttributedString s, string prefix, float align, float maxWidth)
        {
            var l = new TextLayout();
            var runs = new List<KeyValuePair<string, NSDictionary>> { new KeyValuePair<string, NSDictionary>(prefix, Attributes(s)) };
            string text = s == null ? "" : (string)s.String() ?? "";
            NSRange r = new NSRange();
            for (uint i = 0; i < text.Length; i = r.location + r.length)
            {
                NSDictionary a = s.AttributesAtIndexEffectiveRange(i, ref r);
                runs.Add(new KeyValuePair<string, NSDictionary>(text.Substring((int)r.location, (int)r.length), a));
                if (r.length == 0) break;
            }
            // Until its line ends, a piece's At.Y is its height above the base line.
            float x = 0, y = 0, width = 0, lineW = 0, up = 0, down = 0;
            int first = 0;
            bool breaks = false;
            Action end = () => {
                for (int k = first; k < l.Pieces.Count; k++) l.Pieces[k].At = new PointF(l.Pieces[k].At.X - lineW * align, y + up - l.Pieces[k].At.Y);
                width = Math.Max(width, lineW);
                y += up + down;
                first = l.Pieces.Count;
                x = lineW = up = down = 0;
                breaks = false;
            };
            foreach (var run in runs)
            {
                Font font = FontOfRun(run.Value);
                int had = l.Pieces.Count;
                Color color = ColorOf(run.Value);
                NSTextAttachment att = run.Value == null ? null : run.Value.ObjectForKey(NSStringDocument.NSAttachmentAttributeName) as NSTextAttachment;
                FontFamily ff = font.FontFamily;
                float em = font.SizeInPoints * measure.DpiY / 72 / ff.GetEmHeight(font.Style), ascent = em * ff.GetCellAscent(font.Style), descent = em * ff.GetLineSpacing(font.Style) - ascent;
                foreach (Match m in Regex.Matches(run.Key, @"\n|\uFFFC|[^\s\uFFFC]*[^\S\n]*"))
                {
                    string w = m.Value;
                    Image p = w == "\uFFFC" && att != null ? pictures.GetValue(att, NSStringDocument.Picture) : null;
                    if (w == "\uFFFC" && p == null) continue;
                    float full = p != null ? p.Width : w == "\n" ? 0 : measure.MeasureString(w, font, PointF.Empty, Typographic).Width;
                    float trim = p != null ? full : w.Trim().Length == 0 ? 0 : measure.MeasureString(w.TrimEnd(), font, PointF.Empty, Typographic).Width;
                    if (maxWidth > 0 && breaks && x + trim > maxWidth) end();
                    up = Math.Max(up, Math.Max(ascent, p == null ? 0 : p.Height));
                    down = Math.Max(down, descent);
                    if (w == "\n") { end(); continue; }
                    if (w.Length == 0) continue;
                    l.Pieces.Add(new Piece { Text = w, Font = font, Color = color, Picture = p, At = new PointF(x, p == null ? ascent : p.Height) });
                    lineW = Math.Max(lineW, x + trim);
                    x += full;
                    breaks = p != null || char.IsWhiteSpace(w[w.Length - 1]);
                }
                if (l.Pieces.Count == had) font.Dispose();
            }
            end();
            l.Size = new SizeF((float)Math.Ceiling(width) + 2, (float)Math.Ceiling(y));
            return l;
        }

        internal static SizeF MeasureText(string s, Font font, float maxWidth)
        {
            SizeF z = measure.MeasureString(s.Length == 0 ? " " : s, font, maxWidth > 0 ? (int)maxWidth : 100000, Format);
            return new SizeF((float)Math.Ceiling(z.Width) + 2, (float)Math.Ceiling(z.Height));
        }

        // --- Outline numbers --------------------------------------------------------------

        /// <summary>The branch's outline number ("2.1", per level format), or null when the map
        /// shows none or the branch has none.</summary>
        internal static string OutlineNumber(NMMapBranch b)
        {
            NMMap m = b.Map();
            NMMapBranch p = b.Parent();
            if (m == null || p == null || !m.DisplayingOutlineNumbers()) return null;
            int level = Depth(b), to = m.DerivedOutlineNumbersToLevel();
            if (to > 0 && level > to) return null;
            var parts = new List<string>();
            for (NMMapBranch c = b; c.Parent() != null; c = c.Parent())
            {
                NMMapBranch cp = c.Parent();
                if (cp.HideChildrenOutlineNumbers()) return parts.Count == 0 ? null : string.Join(".", parts.ToArray());
                NSArray formats = cp.ChildrenOutlineNumberFormatOverride() ?? m.DerivedOutlineFormatSettings();
                int lv = Depth(c) - 1;
                string f = formats == null || formats.Count() == 0 ? "Numeric" : formats.ObjectAtIndex((uint)(lv % formats.Count())).ToString();
                parts.Insert(0, FormatNumber((int)cp.Children().IndexOfObjectIdenticalTo(c) + 1, f));
                if (cp.ResetChildrenOutlineNumbers()) break;
            }
            return string.Join(".", parts.ToArray());
        }

        internal static string FormatNumber(int n, string format)
        {
            switch (format)
            {
                case "Upper case alpha": return Alpha(n);
                case "Lower case alpha": return Alpha(n).ToLowerInvariant();
                case "Upper case roman": return Roman(n);
                case "Lower case roman": return Roman(n).ToLowerInvariant();
                default: return n.ToString();
            }
        }

        static string Alpha(int n)
        {
            string s = "";
            for (; n > 0; n = (n - 1) / 26) s = (char)('A' + (n - 1) % 26) + s;
            return s;
        }

        static string Roman(int n)
        {
            int[] v = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] r = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            string s = "";
            for (int i = 0; i < v.Length; i++) for (; n >= v[i]; n -= v[i]) s += r[i];
            return s;
        }

        // --- Marks ------------------------------------------------------------------------

        internal static bool ShowsCheckBox(NMMapBranch b) { return b.ShowCheckBox() && !b.Map().HideAllCheckboxes(); }
        internal static bool ShowsPriority(NMMapBranch b) { return b.Priority() > 0 && !b.Map().HidePriorities(); }
        internal static bool ShowsPercentage(NMMapBranch b) { return b.PercentageComplete() > 0 && !b.Map().HidePercentComplete(); }
        internal static bool ShowsNotes(NMMapBranch b) { return b.CountOfAttachedTextArray() > 0 && !b.Map().HideTextIndicators(); }
        internal static bool ShowsScreenplay(NMMapBranch b) { return b.ScreenWriterText() != null && b.Map().ShowingSWTextIndicators(); }

        static int LeftMarks(NMMapBranch b) { return (ShowsCheckBox(b) ? 1 : 0) + (ShowsPriority(b) ? 1 : 0) + (ShowsPercentage(b) ? 1 : 0); }
        static int RightMarks(NMMapBranch b) { return (ShowsNotes(b) ? 1 : 0) + (ShowsScreenplay(b) ? 1 : 0); }

        /// <summary>Room around the content inside the shape of each branch type.</summary>
        static SizeF Padding(int type, SizeF content)
        {
            switch ((GRAPHIC_CLASS)type)
            {
                case GRAPHIC_CLASS.RECTANGLE: return new SizeF(10, 6);
                case GRAPHIC_CLASS.OVAL: return new SizeF(content.Width * 0.2f + 8, content.Height * 0.3f + 6);
                case GRAPHIC_CLASS.G_TEXTGRAPHIC: case GRAPHIC_CLASS.GRAPHIC_LABEL: return new SizeF(2, 2);
                default: return new SizeF(4, 4);
            }
        }

        // --- Sizing -----------------------------------------------------------------------

        /// <summary>Fits each shown branch's shape to its content. A branch keeps its vertical
        /// centre and the edge that faces its parent; its attached graphics follow its sides.</summary>
        internal static void Measure(NMMap m)
        {
            foreach (NMMapBranch b in Shown(m)) Measure(b);
        }

        internal static void Measure(NMMapBranch b)
        {
            NMTextArea t = b.EnclosedTextArea();
            NMGraphic main = b.MainGraphic(), img = b.EnclosedImage();
            float maxW = b.TextMaxWidthSet() ? b.TextMaxWidth() : 0;
            SizeF text;
            using (TextLayout l = Lay(t, maxW)) text = l.Size;
            SizeF image = img == null ? SizeF.Empty : img.Frame.Size;
            int pos = b.TextRelativePosition();
            bool stacked = img != null && pos != (int)TEXT_REL_POS.TEXT_REL_POS_CENTER;
            float left = LeftMarks(b) * (MarkSize + 2), right = RightMarks(b) * (MarkSize + 2);
            SizeF content = new SizeF(left + Math.Max(text.Width, image.Width) + right,
                Math.Max(MarkSize, stacked ? text.Height + image.Height + 2 : Math.Max(text.Height, image.Height)));
            SizeF pad = Padding(b.BranchType(), content);
            SizeF size = new SizeF(Math.Max(40, content.Width + 2 * pad.Width), Math.Max(20, content.Height + 2 * pad.Height));
            RectangleF old = main.Frame;
            float x = LeftOfParent(b) ? old.Right - size.Width : old.X;
            RectangleF frame = new RectangleF(x, old.Y + old.Height / 2 - size.Height / 2, size.Width, size.Height);
            main.Frame = frame;
            // Attached graphics keep their distance from the sides of the branch they stand by; a
            // text graphic takes the height of its text, laid out as it is drawn.
            PointF o = Center(old);
            foreach (NMGraphic g in b.LinkedGraphics())
            {
                float h = g.Frame.Height;
                if (g is NMTextArea) using (TextLayout l = Lay((NMTextArea)g, WrapWidth((NMTextArea)g))) h = l.Size.Height;
                g.Frame = new RectangleF(g.Frame.X + (Center(g.Frame).X > o.X ? frame.Right - old.Right : frame.X - old.X),
                    g.Frame.Y + (Center(g.Frame).Y > o.Y ? frame.Bottom - old.Bottom : frame.Y - old.Y), g.Frame.Width, h);
            }
            RectangleF inner = new RectangleF(frame.X + pad.Width + left, frame.Y + frame.Height / 2 - content.Height / 2,
                content.Width - left - right, content.Height);
            if (img == null)
                t.Frame = new RectangleF(inner.X, inner.Y + (inner.Height - text.Height) / 2, inner.Width, text.Height);
            else
            {
                float ix = inner.X + (inner.Width - image.Width) / 2, tx = inner.X;
                if (!stacked)
                {
                    img.Frame = new RectangleF(ix, inner.Y + (inner.Height - image.Height) / 2, image.Width, image.Height);
                    t.Frame = new RectangleF(tx, inner.Y + (inner.Height - text.Height) / 2, inner.Width, text.Height);
                }
                else if (pos == (int)TEXT_REL_POS.TEXT_REL_POS_ABOVE)
                {
                    t.Frame = new RectangleF(tx, inner.Y, inner.Width, text.Height);
                    img.Frame = new RectangleF(ix, inner.Bottom - image.Height, image.Width, image.Height);
                }
                else
                {
                    img.Frame = new RectangleF(ix, inner.Y, image.Width, image.Height);
                    t.Frame = new RectangleF(tx, inner.Bottom - text.Height, inner.Width, text.Height);
                }
            }
        }

        // --- Placing ----------------------------------------------------------------------

        /// <summary>Whether the view lays the whole map out: always under controlled layout, and
        /// once for a map whose branches were never placed (a child on top of its parent).</summary>
        internal static bool NeedsArrange(NMMap m)
        {
            if (m.DerivedLayoutAssistanceMode() == (int)LayoutAssistanceMode.Controlled) return true;
            return Shown(m).Any(b => b.Parent() != null && b.MainGraphic().Frame.Location == b.Parent().MainGraphic().Frame.Location);
        }

        /// <summary>Lays the map out from its root: first-level branches split to the right and
        /// left by the ordering mode at the first-level spacing, deeper ones at the repel distance
        /// from their parent, siblings stacked at the spacing between children and centred on
        /// their parent.</summary>
        internal static void Arrange(NMMap m)
        {
            NMMapBranch root = m.Root();
            List<NMMapBranch> kids = ShownChildren(root).ToList(), right, left;
            int half = (kids.Count + 1) / 2;
            switch ((ORDER_GRAPHICS)m.DerivedOrderingMode())
            {
                case ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_RIGHTFIRST:
                    right = kids.Take(half).ToList(); left = kids.Skip(half).ToList(); break;
                case ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_LEFTFIRST:
                    left = kids.Take(half).ToList(); right = kids.Skip(half).ToList(); break;
                default:
                    right = kids.Take(half).ToList(); left = kids.Skip(half).Reverse().ToList(); break;
            }
            Place(root, right, 1, m.DerivedFirstLevelSpacing());
            Place(root, left, -1, m.DerivedFirstLevelSpacing());
        }

        static float Block(NMMapBranch b, IList<NMMapBranch> kids)
        {
            return kids.Sum(c => Height(c)) + b.Map().DerivedInterChildSpacing() * Math.Max(0, kids.Count - 1);
        }

        static float Height(NMMapBranch b)
        {
            return Math.Max(b.MainGraphic().Frame.Height, Block(b, ShownChildren(b).ToList()));
        }

        static void Place(NMMapBranch p, IList<NMMapBranch> kids, int dir, float gap)
        {
            NMMap m = p.Map();
            // A branch added at a point stays there but under controlled layout; its children are laid out from it.
            Func<NMMapBranch, bool> placed = c => c.Get("Placed", false) && m.DerivedLayoutAssistanceMode() != (int)LayoutAssistanceMode.Controlled;
            foreach (NMMapBranch c in kids.Where(placed)) Place(c, ShownChildren(c).ToList(), LeftOfParent(c) ? -1 : 1, m.DerivedRepelDistance());
            kids = kids.Where(c => !placed(c)).ToList();
            RectangleF f = p.MainGraphic().Frame;
            float y = f.Y + f.Height / 2 - Block(p, kids) / 2;
            foreach (NMMapBranch c in kids)
            {
                float h = Height(c);
                RectangleF cf = c.MainGraphic().Frame;
                Translate(c, (dir > 0 ? f.Right + gap : f.Left - gap - cf.Width) - cf.X, y + h / 2 - cf.Height / 2 - cf.Y);
                Place(c, ShownChildren(c).ToList(), dir, m.DerivedRepelDistance());
                y += h + m.DerivedInterChildSpacing();
            }
        }

        /// <summary>Moves a branch's own graphics (shape, text, image, attachments).</summary>
        internal static void Translate(NMMapBranch b, float dx, float dy)
        {
            if (dx == 0 && dy == 0) return;
            foreach (NMGraphic g in new[] { b.MainGraphic(), b.EnclosedTextArea(), b.EnclosedImage(), b.ConnectionGraphic() }
                .Concat(b.LinkedGraphics().Cast<NMGraphic>()))
                if (g != null) g.Frame = new RectangleF(g.Frame.X + dx, g.Frame.Y + dy, g.Frame.Width, g.Frame.Height);
        }

        static readonly ConditionalWeakTable<NMMap, StrongBox<string>> arranged = new ConditionalWeakTable<NMMap, StrongBox<string>>();

        /// <summary>The shown tree: each branch's place among its siblings and its size.</summary>
        static string Shape(NMMap m)
        {
            return string.Join(";", Shown(m).Select(b => RuntimeHelpers.GetHashCode(b) + "/" + (b.Parent() == null ? 0 : RuntimeHelpers.GetHashCode(b.Parent())) + "/" + b.MainGraphic().Frame.Size).ToArray());
        }

        /// <summary>Sizes the branches and lays the map out where due: always under controlled
        /// layout; under assisted layout when branches came, went, moved in the tree or changed
        /// size; and once for a map never laid out.</summary>
        internal static void Update(NMMap m)
        {
            StrongBox<string> last = arranged.GetOrCreateValue(m);
            if (last.Value == null) last.Value = Shape(m);
            Measure(m);
            string shape = Shape(m);
            int mode = m.DerivedLayoutAssistanceMode();
            if (NeedsArrange(m) || mode == (int)LayoutAssistanceMode.Assisted && shape != last.Value)
                Arrange(m);
            last.Value = shape;
        }

        /// <summary>The area the map covers: shown branches, their attachments and boundaries.</summary>
        internal static RectangleF Bounds(NMMap m)
        {
            RectangleF r = RectangleF.Empty;
            bool attached = m.ShowingAttachedGraphics();
            foreach (NMMapBranch b in Shown(m))
            {
                r = r.IsEmpty ? b.MainGraphic().Frame : RectangleF.Union(r, b.MainGraphic().Frame);
                if (attached) foreach (NMGraphic g in b.LinkedGraphics()) r = RectangleF.Union(r, g.Frame);
                if (b.HasBoundary() && m.DisplayingBoundaries()) r = RectangleF.Union(r, BoundaryRect(b));
            }
            return r;
        }

        internal static RectangleF BoundaryRect(NMMapBranch b)
        {
            RectangleF r = b.MainGraphic().Frame;
            foreach (NMMapBranch d in Shown(b)) r = RectangleF.Union(r, d.MainGraphic().Frame);
            float mg = b.BoundaryMargin();
            r.Inflate(mg, mg);
            return r;
        }
    }
}
