/*
 * Converts between the model's attributed strings and the editor's documents, in both directions.
 * The model-to-editor direction walks the string's effective attribute ranges and maps each known
 * attribute to editor style flags. Fonts go through FontManager, paragraph alignments through
 * Alignment, and attachments through Picture. The editor-to-model direction appends one attributed
 * piece per character-style run. It then adds attachments for image graphics and paragraph styles
 * per line. Both directions use the NSString keys declared here.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using GNUstep.AppKit;
using GNUstep.Foundation;
using ZendeRel.Text;

namespace MineTro.GUI.Text
{
    /// <summary>
    /// Converts the model's attributed strings to the editor's documents and back. Fonts
    /// (family, size, bold, italic), underlines, strike-throughs, text colours, links and paragraph
    /// alignments carry over, and pictures as text attachments.
    /// </summary>
    public static class NSStringDocument
    {
        public static readonly NSString NSFontAttributeName = new NSString("NSFont");
        public static readonly NSString NSForegroundColorAttributeName = new NSString("NSColor");
        public static readonly NSString NSLinkAttributeName = new NSString("NSLink");
        public static readonly NSString NSUnderlineStyleAttributeName = new NSString("NSUnderline");
        public static readonly NSString NSStrikethroughStyleAttributeName = new NSString("NSStrikethrough");
        public static readonly NSString NSParagraphStyleAttributeName = new NSString("NSParagraphStyle");
        public static readonly NSString NSAttachmentAttributeName = new NSString("NSAttachment");

        public static Document GetDocument(NSAttributedString s)
        {
            // A null attributed string gives an empty document.
            Document doc = new Document(s == null ? "" : (string)s.String() ?? "");
            if (s == null) return doc;
            NSRange r = new NSRange();
            // Each step reads the attributes at i, with r receiving their effective range, then
            // jumps i to the end of that range. A zero-length range breaks out of the loop.
            for (uint i = 0; i < s.Length(); i = r.location + r.length)
            {
                NSDictionary a = s.AttributesAtIndexEffectiveRange(i, ref r);
                Hashtable style = new Hashtable();
                NSFont f = a == null ? null : a.ObjectForKey(NSFontAttributeName) as NSFont;
                if (f != null)
                    using (Font font = FontManager.GetFont(f))
                    {
                        style[StyleFlag.FontFamily] = font.FontFamily.Name;
                        style[StyleFlag.EmSize] = font.SizeInPoints;
                        style[StyleFlag.Bold] = font.Bold;
                        style[StyleFlag.Italic] = font.Italic;
                    }
                NSColor c = a == null ? null : a.ObjectForKey(NSForegroundColorAttributeName) as NSColor;
                if (c != null) style[StyleFlag.ForeColor] = (Color)c;
                NSString link = a == null ? null : a.ObjectForKey(NSLinkAttributeName) as NSString;
                if (link != null) style[StyleFlag.Link] = (string)link;
                NSNumber u = a == null ? null : a.ObjectForKey(NSUnderlineStyleAttributeName) as NSNumber;
                // Underline and strike-through styles are stored as byte values.
                if (u != null) style[StyleFlag.Underline] = (byte)u.IntValue();
                NSNumber k = a == null ? null : a.ObjectForKey(NSStrikethroughStyleAttributeName) as NSNumber;
                if (k != null) style[StyleFlag.Strikeout] = (byte)k.IntValue();
                if (style.Count > 0) doc.SetTextStyles((int)r.location, (int)r.length, style);
                NSParagraphStyle p = a == null ? null : a.ObjectForKey(NSParagraphStyleAttributeName) as NSParagraphStyle;
                if (p != null) doc.SetLineStyle((int)r.location, (int)r.length - 1, LineStyleFlag.ParagraphStyle, Alignment(p.Alignment()));
                NSTextAttachment picture = a == null ? null : a.ObjectForKey(NSAttachmentAttributeName) as NSTextAttachment;
                if (picture != null)
                    using (Image img = Picture(picture)) doc.SetGraphic((int)r.location, new ImageGraphic(img));
                if (r.length == 0) break;
            }
            // Undo history is cleared, so the conversion itself cannot be undone.
            doc.ClearUndos();
            return doc;
        }

        public static NSAttributedString GetAttributedString(Document doc)
        {
            NSMutableAttributedString s = new NSMutableAttributedString();
            string text = doc.ToString();
            ReadOnlyAttributedRange runs = doc.TextStyle;
            for (int i = 0; i < runs.Count; i++)
            {
                var run = runs[i];
                // Empty runs and runs starting past the text are skipped; the substring length is
                // clipped to the end of the text.
                if (run.Length == 0 || run.Location >= text.Length) continue;
                TextStyle t = new TextStyle(run.Attributes);
                NSMutableDictionary a = new NSMutableDictionary();
                // A font is written only when a family or size is set on the run, or when it is
                // bold or italic. A missing family falls back to the default control font's
                // family.
                if (run.Attributes.Contains(StyleFlag.FontFamily) || run.Attributes.Contains(StyleFlag.EmSize) || t.Bold || t.Italic)
                    using (Font f = new Font(t.FontFamily ?? System.Windows.Forms.Control.DefaultFont.FontFamily.Name, t.EmSize, t.FontStyle, GraphicsUnit.Point))
                        a.SetObjectForKey(FontManager.GetFont(f), NSFontAttributeName);
                if (!t.ForeColor.IsEmpty) a.SetObjectForKey((NSColor)t.ForeColor, NSForegroundColorAttributeName);
                if (t.Link != null) a.SetObjectForKey(new NSString(t.Link.ToString()), NSLinkAttributeName);
                if (t.Underline > 0) a.SetObjectForKey(NSNumber.cls_NumberWithInt(t.Underline), NSUnderlineStyleAttributeName);
                if (t.Strikeout > 0) a.SetObjectForKey(NSNumber.cls_NumberWithInt(t.Strikeout), NSStrikethroughStyleAttributeName);
                s.AppendAttributedString(new NSAttributedString().InitWithStringAttributes(text.Substring(run.Location, System.Math.Min(run.Length, text.Length - run.Location)), a));
            }
            // Each image graphic becomes an attachment attribute over the single character at its
            // location; locations past the string are skipped.
            for (int i = 0; i < doc.Graphics.Count; i++)
            {
                ImageGraphic picture = doc.Graphics[i].Value as ImageGraphic;
                if (picture == null || doc.Graphics[i].Location >= s.Length()) continue;
                NSTextAttachment a = new NSTextAttachment().InitWithFileWrapper(new NSFileWrapper().InitRegularFileWithContents(new NSData(picture.ImageData)));
                s.AddAttributeValueRange(NSAttachmentAttributeName, a, new NSRange((uint)doc.Graphics[i].Location, 1));
            }
            for (int l = 0; l < doc.LineCount; l++)
            {
                TextAlignment align = new LineStyle(doc.LineStyle.GetAttributes(l).Attributes).ParagraphStyle;
                // A line's range ends at the next line's offset, clipped to the string length.
                // Natural-aligned lines and empty ranges get no paragraph style.
                int o = doc.Text.GetLineOffset(l), e = System.Math.Min(doc.Text.GetLineOffset(l + 1), (int)s.Length());
                if (align == TextAlignment.Natural || e <= o) continue;
                NSMutableParagraphStyle p = new NSMutableParagraphStyle();
                // The inverse of Alignment: TextAlignment 1 gives (1+4)%5 = 0, the first
                // NSTextAlignment value.
                p.SetAlignment((NSTextAlignment)(((int)align + 4) % 5));
                s.AddAttributeValueRange(NSParagraphStyleAttributeName, p, new NSRange((uint)o, (uint)(e - o)));
            }
            return s;
        }

        /// <summary>The picture a text attachment holds.</summary>
        public static Image Picture(NSTextAttachment a)
        {
            // The attachment's file bytes are decoded and copied into a new Bitmap, so the result
            // does not depend on the stream, which is disposed.
            using (MemoryStream ms = new MemoryStream(a.FileWrapper().RegularFileContents().GetBytes()))
            using (Image img = Image.FromStream(ms))
                return new Bitmap(img);
        }

        /// <summary>NSTextAlignment counts Left, Right, Center, Justified, Natural from 0;
        /// TextAlignment puts Natural first.</summary>
        public static TextAlignment Alignment(NSTextAlignment a) { return (TextAlignment)(((int)a + 1) % 5); }
    }
}
