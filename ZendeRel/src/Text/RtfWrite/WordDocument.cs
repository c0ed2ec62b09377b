/*
 * Builds an RTF document as an ordered list of pieces and writes it out when asked. SetTextAlign,
 * SetStyle, Write and WriteRtf each append one piece to Objects. SetStyle also records each font
 * and colour it uses in lists, and a font's or colour's position in its list is the number written
 * in the control words. SaveToStream writes a header with those font and colour tables and the
 * page size, then every piece in order, then a closing brace, so a style's font and colour appear
 * in the tables only if SetStyle ran before the save. WordByteImage is another such piece, holding
 * picture bytes written as hex, and Utility escapes text and turns the RTF into ASCII bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace ZendeRel.Text.RtfWrite
{
    /// <summary>The paper an RTF document is laid out for.</summary>
    public enum WordDocumentFormat
    {
        /// <summary>
        /// The only format; SaveToStream writes page size and margins only for this value.
        /// </summary>
        Letter_8_5x11
    }

    /// <summary>
    /// An RTF document built piece by piece: paragraph alignment, character styles, text and
    /// embedded objects, written out with its font and colour tables by SaveToStream.
    /// </summary>
    public class WordDocument
    {
        /// <summary>
        /// Read only in SaveToStream, which picks the page size from it.
        /// </summary>
        private readonly WordDocumentFormat format;
        /// <summary>
        /// Font table in order of first use; a font's index here is the number after \f. Entry 0 is
        /// the system default font, which the header's \deff0 makes the default.
        /// </summary>
        private readonly List<string> fonts = new List<string>();
        /// <summary>
        /// Colour table in order of first use. The written table starts with an empty entry (the
        /// automatic colour), so a colour at index i is referred to as i + 1.
        /// </summary>
        private readonly List<Color> colors = new List<Color>();

        /// <summary>The contents in order; text and pictures are added to it.</summary>
        internal readonly List<IWordStreamer> Objects = new List<IWordStreamer>();

        /// <summary>
        /// Stores the format and seeds the font list so that font 0 exists before any style is set.
        /// </summary>
        public WordDocument(WordDocumentFormat format)
        {
            this.format = format;
            fonts.Add(SystemFonts.DefaultFont.FontFamily.Name);
        }

        /// <summary>Starts a paragraph with the given alignment.</summary>
        public void SetTextAlign(WordTextAlign align)
        {
            // Maps the alignment to RTF: Center to qc, Right to qr, Justified to qj, and any other
            // value to ql (left).
            string q = align == WordTextAlign.Center ? "qc" : align == WordTextAlign.Right ? "qr"
                : align == WordTextAlign.Justified ? "qj" : "ql";
            // \pard resets paragraph properties before the alignment is applied, so each call
            // starts a new paragraph setting rather than adding to the last one.
            WriteRtf("\\pard\\" + q + " ");
        }

        /// <summary>Writes the control words of a character style.</summary>
        public void SetStyle(TextStyle style)
        {
            // \plain clears earlier character formatting, so each style is written in full rather
            // than as a change.
            StringBuilder sb = new StringBuilder("\\plain");
            // A null family means the default font, index 0; any other family is looked up or
            // appended to the font table.
            sb.Append("\\f").Append(Index(fonts, style.FontFamily ?? fonts[0]));
            // \fs counts half-points: an EmSize of 10.5 gives 21.
            sb.Append("\\fs").Append((int)Math.Round(style.EmSize * 2));
            if (style.Bold) sb.Append("\\b");
            if (style.Italic) sb.Append("\\i");
            if (style.Underline == 1) sb.Append("\\ul");
            if (style.Underline > 1) sb.Append("\\uldb");
            // Strikeout follows the same rule: 1 is single (\strike), above 1 is double
            // (\striked1).
            if (style.Strikeout == 1) sb.Append("\\strike");
            if (style.Strikeout > 1) sb.Append("\\striked1");
            // Empty colours are skipped, leaving the default. The + 1 steps over the automatic
            // entry at the head of the colour table, so the first colour added is \cf1.
            if (!style.ForeColor.IsEmpty) sb.Append("\\cf").Append(Index(colors, style.ForeColor) + 1);
            if (!style.UnderlineColor.IsEmpty) sb.Append("\\ulc").Append(Index(colors, style.UnderlineColor) + 1);
            // \expndtw is in twips, 20 per point: a kerning of 1.5 points gives 30.
            if (style.Kerning != 0) sb.Append("\\expndtw").Append((int)Math.Round(style.Kerning * 20));
            if (style.BaseLineOffset > 0) sb.Append("\\up").Append((int)Math.Round(style.BaseLineOffset * 2));
            if (style.BaseLineOffset < 0) sb.Append("\\dn").Append((int)Math.Round(-style.BaseLineOffset * 2));
            // The trailing space ends the last control word, so the text that follows is not read
            // as part of it.
            WriteRtf(sb.Append(' ').ToString());
        }

        /// <summary>
        /// Gives the item's position in the list, appending it when it is new. With fonts [A, B],
        /// looking up B gives 1 and looking up C adds it and gives 2.
        /// </summary>
        private static int Index<T>(List<T> list, T item)
        {
            int i = list.IndexOf(item);
            if (i < 0)
            {
                i = list.Count;
                list.Add(item);
            }
            return i;
        }

        /// <summary>Adds plain text; line breaks become paragraph ends.</summary>
        public void Write(string text)
        {
            // The true flag marks this piece as plain text, not RTF.
            Objects.Add(new WordString(text, true));
        }

        /// <summary>Adds RTF as it is.</summary>
        public void WriteRtf(string rtf)
        {
            // The false flag makes the string go out as it is; it must already be valid RTF.
            Objects.Add(new WordString(rtf, false));
        }

        /// <summary>
        /// Writes the document to the stream; the tables come from every SetStyle call made so far.
        /// </summary>
        public void SaveToStream(Stream stream)
        {
            // Opens the group with \ansi and code page 1252, then lists each font with its index
            // as its number.
            StringBuilder head = new StringBuilder("{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++)
                head.Append("{\\f").Append(i).Append("\\fnil ").Append(Utility.Encode(fonts[i])).Append(";}");
            // The lone ; right after \colortbl is the empty automatic entry that the + 1 in
            // SetStyle steps over.
            head.Append("}{\\colortbl ;");
            foreach (Color c in colors)
                head.Append("\\red").Append(c.R).Append("\\green").Append(c.G).Append("\\blue").Append(c.B).Append(';');
            head.Append("}");
            // Letter paper, 8.5 x 11 inches, with one inch margins, in twips.
            if (format == WordDocumentFormat.Letter_8_5x11)
                head.Append("\\paperw12240\\paperh15840\\margl1440\\margr1440\\margt1440\\margb1440");
            // Ends the header line. The pieces follow, then the closing brace that matches the
            // opening {\rtf1.
            head.Append("\r\n");
            byte[] b = Utility.StringToByte(head.ToString());
            stream.Write(b, 0, b.Length);
            foreach (IWordStreamer o in Objects)
                o.RenderToStream(stream);
            b = Utility.StringToByte("}");
            stream.Write(b, 0, b.Length);
        }
    }

    /// <summary>
    /// A picture embedded in RTF, kept as PNG or JPEG data.
    /// </summary>
    public class WordByteImage : IWordStreamer
    {
        /// <summary>
        /// The PNG or JPEG bytes written as hex; blip names which of the two they are.
        /// </summary>
        private readonly byte[] data;
        private readonly string blip;
        /// <summary>
        /// width and height are in pixels; widthGoal and heightGoal are the shown size in twips.
        /// </summary>
        private readonly int width, height, widthGoal, heightGoal;

        /// <summary>Takes the bytes of an image file; other formats than PNG and JPEG are turned into PNG.</summary>
        public WordByteImage(byte[] data, string filename)
        {
            // Decodes the image only to read its size, resolution and format. Image.FromStream
            // throws on bytes it cannot read.
            using (MemoryStream ms = new MemoryStream(data))
            using (Image img = Image.FromStream(ms))
            {
                width = img.Width;
                height = img.Height;
                // Twips: 1440 per inch.
                widthGoal = (int)(img.Width * 1440 / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96));
                heightGoal = (int)(img.Height * 1440 / (img.VerticalResolution > 0 ? img.VerticalResolution : 96));
                // JPEG and PNG bytes are kept exactly as given; RTF has a picture type for each.
                if (img.RawFormat.Equals(ImageFormat.Jpeg))
                {
                    blip = "jpegblip";
                    this.data = data;
                }
                else if (img.RawFormat.Equals(ImageFormat.Png))
                {
                    blip = "pngblip";
                    this.data = data;
                }
                else
                {
                    // Any other format, such as BMP or GIF, is re-encoded as PNG so that the
                    // pngblip type matches.
                    blip = "pngblip";
                    using (MemoryStream png = new MemoryStream())
                    {
                        img.Save(png, ImageFormat.Png);
                        this.data = png.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Writes one \pict group: type, pixel size, shown size, then the data.
        /// </summary>
        public void RenderToStream(Stream ms)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{{\\pict\\{0}\\picw{1}\\pich{2}\\picwgoal{3}\\pichgoal{4}\r\n", blip, width, height, widthGoal, heightGoal);
            // Each byte becomes two lowercase hex digits. A line break follows every 64 bytes (128
            // characters) to keep lines short; RTF readers skip the breaks.
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
                if (i % 64 == 63) sb.Append("\r\n");
            }
            sb.Append("}");
            byte[] b = Utility.StringToByte(sb.ToString());
            ms.Write(b, 0, b.Length);
        }
    }

    /// <summary>
    /// Text conversions for RTF.
    /// </summary>
    public static class Utility
    {
        /// <summary>Escapes text for RTF: braces, backslashes, tabs, paragraph ends and non-ASCII characters.</summary>
        public static string Encode(string text)
        {
            // Escapes one character at a time. The escaped text is never shorter than the input,
            // so its length makes a good starting capacity.
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    // Braces and backslashes are RTF syntax, so each gets a backslash before it.
                    case '\\': case '{': case '}': sb.Append('\\').Append(c); break;
                    // Each '\n' ends a paragraph. The CR LF after \par only breaks the RTF line
                    // and is not read as text.
                    case '\n': sb.Append("\\par\r\n"); break;
                    case '\t': sb.Append("\\tab "); break;
                    // '\r' is dropped, so CR LF gives one paragraph end and not two.
                    case '\r': break;
                    default:
                        if (c < 128) sb.Append(c);
                        else sb.Append("\\u").Append((short)c).Append('?');
                        break;
                }
            }
            return sb.ToString();
        }

        public static byte[] StringToByte(string s)
        {
            // Any character above 127 would turn into '?', so text must pass through Encode first.
            return Encoding.ASCII.GetBytes(s);
        }
    }
}
