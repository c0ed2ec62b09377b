using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace ZendeRel.Text.RtfRead
{
    public enum RtfTokenType
    {
        None,
        Keyword,
        Control,
        Text,
        Eof,
        GroupStart,
        GroupEnd,
    }

    public enum RtfNodeType
    {
        Root,
        Keyword,
        Control,
        Text,
        Group,
        None
    }

    /// <summary>
    /// A token of RTF: a group brace, a control word (Keyword, e.g. \b0), a control symbol
    /// (Control, e.g. \' with its hex value as Parameter) or plain text.
    /// </summary>
    public class RtfToken
    {
        public RtfTokenType Type;
        public string Key = "";
        /// <summary>
        /// False when no digits followed or they did not parse.
        /// </summary>
        public bool HasParameter;
        public int Parameter;
        public string Text;
    }

    /// <summary>
    /// Splits RTF into tokens.
    /// </summary>
    public class RtfLexer
    {
        private readonly TextReader reader;

        public RtfLexer(TextReader reader)
        {
            this.reader = reader;
        }

        public RtfToken NextToken()
        {
            RtfToken t = new RtfToken();
            int c = reader.Read();
            // Line breaks between tokens are dropped.
            while (c == '\r' || c == '\n')
                c = reader.Read();
            if (c < 0) { t.Type = RtfTokenType.Eof; return t; }
            if (c == '{') { t.Type = RtfTokenType.GroupStart; return t; }
            if (c == '}') { t.Type = RtfTokenType.GroupEnd; return t; }
            if (c != '\\')
            {
                StringBuilder sb = new StringBuilder().Append((char)c);
                // Text runs until a backslash, brace or line break, which is left for the next
                // call.
                while ((c = reader.Peek()) >= 0 && c != '\\' && c != '{' && c != '}' && c != '\r' && c != '\n')
                    sb.Append((char)reader.Read());
                t.Type = RtfTokenType.Text;
                t.Text = sb.ToString();
                return t;
            }
            c = reader.Read();
            if (c < 0) { t.Type = RtfTokenType.Eof; return t; }
            // A non-letter after the backslash is a one-character control symbol.
            if (!char.IsLetter((char)c))
            {
                t.Type = RtfTokenType.Control;
                t.Key = ((char)c).ToString();
                if (c == '\'')
                {
                    char[] hex = new char[2];
                    reader.Read(hex, 0, 2);
                    // \' is followed by exactly two hex digits taken as its parameter, e.g. \'e9
                    // gives 233.
                    t.HasParameter = int.TryParse(new string(hex), System.Globalization.NumberStyles.HexNumber, null, out t.Parameter);
                }
                return t;
            }
            t.Type = RtfTokenType.Keyword;
            StringBuilder key = new StringBuilder().Append((char)c);
            // The letters form the key; an optional minus and digits then form its number, e.g.
            // \li-360 gives li and -360.
            while ((c = reader.Peek()) >= 0 && char.IsLetter((char)c))
                key.Append((char)reader.Read());
            t.Key = key.ToString();
            StringBuilder num = new StringBuilder();
            if (c == '-') num.Append((char)reader.Read());
            while ((c = reader.Peek()) >= 0 && char.IsDigit((char)c))
                num.Append((char)reader.Read());
            t.HasParameter = num.Length > 0 && int.TryParse(num.ToString(), out t.Parameter);
            // One space after a control word is its delimiter and is consumed, not kept as text.
            if (reader.Peek() == ' ')
                reader.Read();
            return t;
        }
    }

    /// <summary>
    /// A node of the RTF tree: a group with its children, or a keyword, control symbol or text.
    /// </summary>
    public class RtfTreeNode
    {
        public RtfNodeType NodeType;
        public string Key = "";
        public bool HasParameter;
        public int Parameter;
        public string Text;
        public RtfTreeNode Parent;
        public readonly List<RtfTreeNode> ChildNodes = new List<RtfTreeNode>();

        public RtfTreeNode(RtfNodeType type)
        {
            NodeType = type;
        }

        /// <summary>The key of the first child: the destination of a group, e.g. "fonttbl".</summary>
        public string Destination
        {
            get
            {
                if (ChildNodes.Count == 0) return "";
                RtfTreeNode first = ChildNodes[0];
                // For {\*\fldinst ...} the key comes back as "*fldinst", which Group and ReadField
                // match on.
                if (first.NodeType == RtfNodeType.Control && first.Key == "*" && ChildNodes.Count > 1)
                    return "*" + ChildNodes[1].Key;
                return first.Key;
            }
        }

        /// <summary>The text of this node and all below it.</summary>
        public string InnerText
        {
            get
            {
                if (NodeType == RtfNodeType.Text) return Text;
                StringBuilder sb = new StringBuilder();
                foreach (RtfTreeNode n in ChildNodes) sb.Append(n.InnerText);
                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// Reads RTF into a tree of nodes, and from that into a <see cref="Document"/> with its
    /// paragraph alignment, character styles, links and pictures.
    /// </summary>
    public class RtfReader
    {
        private readonly TextReader reader;
        private readonly List<string> fonts = new List<string>();
        private readonly List<Color> colors = new List<Color>();
        /// <summary>
        /// Set by \ansicpg; while it is null, \' bytes are decoded with code page 1252.
        /// </summary>
        private Encoding codePage;
        private Document doc;
        /// <summary>
        /// Document offset where the open paragraph began.
        /// </summary>
        private int paragraphStart;
        private int skip;
        /// <summary>
        /// Alignment of the latest text in the open paragraph.
        /// </summary>
        private TextAlignment paragraphAlign;

        public RtfReader(TextReader reader)
        {
            this.reader = reader;
        }

        public static Document GetDocument(string rtf)
        {
            return new RtfReader(new StringReader(rtf)).ReadDocument();
        }

        public RtfTreeNode ReadTree()
        {
            RtfLexer lexer = new RtfLexer(reader);
            RtfTreeNode root = new RtfTreeNode(RtfNodeType.Root), current = root;
            for (RtfToken t = lexer.NextToken(); t.Type != RtfTokenType.Eof; t = lexer.NextToken())
            {
                RtfTreeNode n;
                switch (t.Type)
                {
                    case RtfTokenType.GroupStart: n = new RtfTreeNode(RtfNodeType.Group); break;
                    case RtfTokenType.GroupEnd:
                        // A closing brace climbs to the parent group; a surplus one at the root is
                        // ignored, and groups left open at the end stay nested.
                        if (current.Parent != null) current = current.Parent;
                        continue;
                    case RtfTokenType.Keyword: n = new RtfTreeNode(RtfNodeType.Keyword); break;
                    case RtfTokenType.Control: n = new RtfTreeNode(RtfNodeType.Control); break;
                    default: n = new RtfTreeNode(RtfNodeType.Text); break;
                }
                n.Key = t.Key;
                n.HasParameter = t.HasParameter;
                n.Parameter = t.Parameter;
                n.Text = t.Text;
                n.Parent = current;
                current.ChildNodes.Add(n);
                // Later tokens go into the group just opened.
                if (n.NodeType == RtfNodeType.Group)
                    current = n;
            }
            return root;
        }

        public Document ReadDocument()
        {
            RtfTreeNode root = ReadTree();
            doc = new Document();
            paragraphStart = 0;
            skip = 0;
            State state = new State();
            Walk(root, state);
            // Closes the last paragraph, which may lack a \par.
            EndParagraph();
            doc.ClearUndos();
            return doc;
        }

        /// <summary>The character formatting and paragraph alignment in force in a group.</summary>
        private class State
        {
            public bool Bold, Italic;
            public byte Underline, Strikeout;
            public int Font, Size = 24, Color, UnderlineColor, Expand, Up, Uc = 1;
            public TextAlignment Align;
            public object Link;

            /// <summary>
            /// Groups work on copies, so formatting set inside a group ends with it.
            /// </summary>
            public State Clone()
            {
                return (State)MemberwiseClone();
            }

            /// <summary>
            /// \plain resets character formatting but keeps Align, Link and Uc.
            /// </summary>
            public void Plain()
            {
                Bold = Italic = false;
                Underline = Strikeout = 0;
                Font = Color = UnderlineColor = Expand = Up = 0;
                Size = 24;
            }
        }

        private void Walk(RtfTreeNode group, State st)
        {
            // The copy gives group scoping: keywords inside this group never change the caller's
            // state.
            st = st.Clone();
            foreach (RtfTreeNode n in group.ChildNodes)
            {
                switch (n.NodeType)
                {
                    case RtfNodeType.Group: Group(n, st); break;
                    case RtfNodeType.Keyword: Keyword(n, st); break;
                    case RtfNodeType.Control: Control(n, st); break;
                    case RtfNodeType.Text: Text(n.Text, st); break;
                }
            }
        }

        private void Group(RtfTreeNode n, State st)
        {
            // A group is dispatched by its first control word.
            switch (n.Destination)
            {
                case "fonttbl": ReadFonts(n); break;
                case "colortbl": ReadColors(n); break;
                case "pict": ReadPicture(n, st); break;
                case "field": ReadField(n, st); break;
                // The starred \shppict wrapper is walked so its picture is read, while its
                // \nonshppict alternative is skipped below.
                case "*shppict": Walk(n, st); break;
                case "stylesheet": case "info": case "header": case "footer": case "headerl": case "headerr":
                case "footerl": case "footerr": case "nonshppict": break;
                default:
                    // Other starred destinations are skipped; every other group is walked as
                    // nested formatting.
                    if (!n.Destination.StartsWith("*"))
                        Walk(n, st);
                    break;
            }
        }

        private void Keyword(RtfTreeNode n, State st)
        {
            // A control word without a number counts as 1, e.g. \b turns bold on and \b0 turns it
            // off.
            int p = n.HasParameter ? n.Parameter : 1;
            switch (n.Key)
            {
                case "ansicpg": codePage = GetEncoding(p); break;
                // \par and \line both add a newline and close the paragraph.
                case "par": case "line": Text("\n", st); EndParagraph(); break;
                case "tab": Text("\t", st); break;
                // \pard resets only alignment here.
                case "pard": st.Align = TextAlignment.Natural; break;
                case "ql": st.Align = TextAlignment.Left; break;
                case "qc": st.Align = TextAlignment.Center; break;
                case "qr": st.Align = TextAlignment.Right; break;
                case "qj": st.Align = TextAlignment.Justified; break;
                case "plain": st.Plain(); break;
                case "b": st.Bold = p != 0; break;
                case "i": st.Italic = p != 0; break;
                case "ul": st.Underline = (byte)(p != 0 ? 1 : 0); break;
                case "uldb": st.Underline = 2; break;
                case "ulnone": st.Underline = 0; break;
                case "strike": st.Strikeout = (byte)(p != 0 ? 1 : 0); break;
                case "striked": st.Strikeout = (byte)(p != 0 ? 2 : 0); break;
                case "f": st.Font = p; break;
                case "fs": st.Size = p; break;
                case "cf": st.Color = p; break;
                case "ulc": st.UnderlineColor = p; break;
                case "expndtw": st.Expand = p; break;
                case "up": st.Up = p; break;
                case "dn": st.Up = -p; break;
                case "uc": st.Uc = p; break;
                case "u":
                    Text(((char)(ushort)(short)n.Parameter).ToString(), st);
                    skip = st.Uc;
                    break;
            }
        }

        private void Control(RtfTreeNode n, State st)
        {
            switch (n.Key)
            {
                case "'":
                    // A \' byte counted as fallback is dropped instead of decoded.
                    if (skip > 0) { skip--; break; }
                    Text((codePage ?? GetEncoding(1252)).GetString(new byte[] { (byte)n.Parameter }), st);
                    break;
                case "~": Text("\u00A0", st); break;
                case "_": Text("-", st); break;
                // Escaped backslash and braces are kept as text.
                case "\\": case "{": case "}": Text(n.Key, st); break;
            }
        }

        private static Encoding GetEncoding(int cp)
        {
            // An unknown code page falls back to 28591.
            try { return Encoding.GetEncoding(cp); }
            catch (Exception) { return Encoding.GetEncoding(28591); }
        }

        private void Text(string text, State st)
        {
            if (skip > 0)
            {
                int k = Math.Min(skip, text.Length);
                skip -= k;
                // The fallback is cut from the front of the text, e.g. skip 1 with "?abc" leaves
                // "abc".
                text = text.Substring(k);
            }
            if (text.Length == 0) return;
            paragraphAlign = st.Align;
            // Appends the text as a one-piece styled Document, replacing zero characters at the
            // end.
            doc.Replace(doc.Length, 0, new Document(Style(st), null, text));
        }

        /// <summary>Gives the paragraph that ends here the alignment its text had.</summary>
        private void EndParagraph()
        {
            // Natural paragraphs are left as they are; otherwise the paragraph style is set at the
            // paragraph's start.
            if (paragraphAlign != TextAlignment.Natural)
                doc.SetLineStyle(paragraphStart, 0, LineStyleFlag.ParagraphStyle, paragraphAlign);
            // The next paragraph begins at the current end.
            paragraphStart = doc.Length;
            paragraphAlign = TextAlignment.Natural;
        }

        private Hashtable Style(State st)
        {
            TextStyle ts = new TextStyle();
            ts.Bold = st.Bold;
            ts.Italic = st.Italic;
            ts.Underline = st.Underline;
            ts.Strikeout = st.Strikeout;
            ts.EmSize = st.Size / 2f;
            ts.Kerning = st.Expand / 20f;
            ts.BaseLineOffset = st.Up / 2f;
            // Indexes outside the table, and the system default family, leave the family unset.
            if (st.Font >= 0 && st.Font < fonts.Count && fonts[st.Font] != SystemFonts.DefaultFont.FontFamily.Name)
                ts.FontFamily = fonts[st.Font];
            // Colour 0 and out-of-range indexes keep the default colour.
            if (st.Color > 0 && st.Color < colors.Count) ts.ForeColor = colors[st.Color];
            if (st.UnderlineColor > 0 && st.UnderlineColor < colors.Count) ts.UnderlineColor = colors[st.UnderlineColor];
            ts.Link = st.Link;
            return ts.ToHashtable();
        }

        private void ReadFonts(RtfTreeNode table)
        {
            int index = 0;
            // Nested groups, one per font, fill the same list; \f sets the index the next name
            // goes to.
            foreach (RtfTreeNode n in table.ChildNodes)
            {
                if (n.NodeType == RtfNodeType.Group)
                    ReadFonts(n);
                else if (n.NodeType == RtfNodeType.Keyword && n.Key == "f")
                    index = n.Parameter;
                else if (n.NodeType == RtfNodeType.Text)
                {
                    while (fonts.Count <= index) fonts.Add(null);
                    // The list is padded with nulls up to the index, and the closing ';' is
                    // trimmed off the name.
                    fonts[index] = n.Text.TrimEnd(';', ' ').Trim();
                }
            }
        }

        private void ReadColors(RtfTreeNode table)
        {
            int r = 0, g = 0, b = 0;
            bool any = false;
            foreach (RtfTreeNode n in table.ChildNodes)
            {
                if (n.NodeType == RtfNodeType.Keyword)
                {
                    any = true;
                    if (n.Key == "red") r = n.Parameter;
                    if (n.Key == "green") g = n.Parameter;
                    if (n.Key == "blue") b = n.Parameter;
                }
                else if (n.NodeType == RtfNodeType.Text)
                {
                    foreach (char c in n.Text)
                        if (c == ';')
                        {
                            // Each ';' ends an entry; an entry without colour keywords becomes
                            // Color.Empty, e.g. "\red255\green0\blue0;" gives red 255.
                            colors.Add(any ? Color.FromArgb(r, g, b) : Color.Empty);
                            r = g = b = 0;
                            any = false;
                        }
                }
            }
        }

        private void ReadPicture(RtfTreeNode pict, State st)
        {
            StringBuilder hex = new StringBuilder();
            foreach (RtfTreeNode n in pict.ChildNodes)
                if (n.NodeType == RtfNodeType.Text) hex.Append(n.Text.Trim());
            // An odd trailing hex digit is dropped.
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(hex.ToString(i * 2, 2), 16);
            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                using (Image img = Image.FromStream(ms))
                {
                    // A picture counts as paragraph content for alignment.
                    paragraphAlign = st.Align;
                    doc.Replace(doc.Length, 0, new Document(Style(st), null, new ImageGraphic(img)));
                }
            }
            catch (ArgumentException)
            {
                // A picture format that cannot be read (e.g. a metafile) is left out.
            }
        }

        private void ReadField(RtfTreeNode field, State st)
        {
            string link = null;
            foreach (RtfTreeNode n in field.ChildNodes)
            {
                if (n.NodeType != RtfNodeType.Group) continue;
                if (n.Destination == "*fldinst")
                {
                    string inst = n.InnerText.Trim();
                    if (inst.StartsWith("HYPERLINK"))
                        link = inst.Substring(9).Trim().Trim('"');
                }
                else if (n.Destination == "fldrslt")
                {
                    // The result is walked with Link set; \fldinst must come before \fldrslt for
                    // the link to apply, and without HYPERLINK the outer Link stays.
                    State s = st.Clone();
                    if (link != null) s.Link = link;
                    Walk(n, s);
                }
            }
        }
    }
}
