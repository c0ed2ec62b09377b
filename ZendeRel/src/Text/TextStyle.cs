/*
 * Defines the line-break modes, alignments, caret-move steps and the flag sets that name each line
 * or character style feature. It also defines TextStyle, a character style built from and turned
 * back into attribute tables keyed by StyleFlag. Get and Set map each single flag to one field.
 * ToHashtable, Apply and Equals loop over the flags from Bold to Link by shifting left, so a new
 * feature needs a flag in that range and a case in both switches.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

using MineTro.Utils;

namespace ZendeRel.Text
{
    [Flags]
    public enum LineBreak
    {
        Word = 1,
        Char = 2,
        AtLeastOneCharFlag = 256,
        /// <summary>
        /// Keeps a too-wide first word whole instead of cutting it.
        /// </summary>
        AtLeastOneWordFlag = 256 * 2,

        /// <summary>
        /// The low byte holds the mode and the next byte holds the flags.
        /// </summary>
        MaskValue = 255,
        MaskFlag = 65280,
    }

    [Serializable]
    public enum TextAlignment : byte
    {
        Natural,
        Left,
        Right,
        Center,
        Justified,
    }


    public enum ScriptMove
    {
        Char,  //pure chars, ignore everything
        Cluster,
        Word,
    }

    [Serializable, Flags]
    public enum StyleFlag
    {
        None = 0,
        Bold = 1 << 0,
        Italic = 1 << 1,
        Strikeout = 1 << 2,
        Underline = 1 << 3,
        Kerning = 1 << 4,
        EmSize = 1 << 5,
        BaseLineOffset = 1 << 6,
        ForeColor = 1 << 7,
        UnderlineColor = 1 << 8,
        StrikeoutColor = 1 << 9,
        FontFamily = 1 << 10,
        Link = 1 << 11
    }

    [Serializable, Flags]
    public enum LineStyleFlag
    {
        None = 0,
        ParagraphStyle = 1 << 0,
        TabStops = 1 << 1,
        DefaultTabInterval = 1 << 2,
        FirstLineIndent = 1 << 3,
        LineIndent = 1 << 4,
        BidiLevel = 1 << 5
    }

    /// <summary>
    /// The character style of a run of text, read from and written to attribute dictionaries
    /// keyed by <see cref="StyleFlag"/>. Underline and Strikeout are 0 (none), 1 (single) or 2
    /// (double); sizes are in points; an empty colour means the text colour.
    /// </summary>
    [Serializable]
    public class TextStyle : IStyle, ICloneable
    {
        /// <summary>
        /// A style at this size counts as default for ToHashtable.
        /// </summary>
        public const float DefaultEmSize = 12f;

        public bool Bold;
        public bool Italic;
        public byte Strikeout;
        public byte Underline;
        /// <summary>
        /// Extra advance per glyph, in points.
        /// </summary>
        public float Kerning;
        public float EmSize = DefaultEmSize;
        /// <summary>
        /// Points the base line is raised; a negative value lowers it.
        /// </summary>
        public float BaseLineOffset;
        public Color ForeColor;
        public Color UnderlineColor;
        public Color StrikeoutColor;
        public string FontFamily;
        /// <summary>
        /// Any non-null link is drawn blue unless coloured, and underlined unless it has its own
        /// underline.
        /// </summary>
        public object Link;

        public TextStyle()
        {
        }

        public TextStyle(System.Collections.IDictionary dict) : this()
        {
            // A null table gives the default style; keys that are not StyleFlag are ignored.
            if (dict == null) return;
            foreach (System.Collections.DictionaryEntry e in dict)
                if (e.Key is StyleFlag) Set((StyleFlag)e.Key, e.Value);
        }

        private void Set(StyleFlag flag, object v)
        {
            switch (flag)
            {
                // Bool, colour and string values must have that exact type, while numbers go
                // through Convert, so any convertible number is taken.
                case StyleFlag.Bold: Bold = (bool)v; break;
                case StyleFlag.Italic: Italic = (bool)v; break;
                case StyleFlag.Strikeout: Strikeout = Convert.ToByte(v); break;
                case StyleFlag.Underline: Underline = Convert.ToByte(v); break;
                case StyleFlag.Kerning: Kerning = Convert.ToSingle(v); break;
                case StyleFlag.EmSize: EmSize = Convert.ToSingle(v); break;
                case StyleFlag.BaseLineOffset: BaseLineOffset = Convert.ToSingle(v); break;
                case StyleFlag.ForeColor: ForeColor = (Color)v; break;
                case StyleFlag.UnderlineColor: UnderlineColor = (Color)v; break;
                case StyleFlag.StrikeoutColor: StrikeoutColor = (Color)v; break;
                case StyleFlag.FontFamily: FontFamily = (string)v; break;
                case StyleFlag.Link: Link = v; break;
            }
        }

        /// <summary>The value under the flag, as stored in an attribute dictionary.</summary>
        public object Get(StyleFlag flag)
        {
            switch (flag)
            {
                case StyleFlag.Bold: return Bold;
                case StyleFlag.Italic: return Italic;
                case StyleFlag.Strikeout: return Strikeout;
                case StyleFlag.Underline: return Underline;
                case StyleFlag.Kerning: return Kerning;
                case StyleFlag.EmSize: return EmSize;
                case StyleFlag.BaseLineOffset: return BaseLineOffset;
                case StyleFlag.ForeColor: return ForeColor;
                case StyleFlag.UnderlineColor: return UnderlineColor;
                case StyleFlag.StrikeoutColor: return StrikeoutColor;
                case StyleFlag.FontFamily: return FontFamily;
                case StyleFlag.Link: return Link;
            }
            // Combined or unknown flags give null.
            return null;
        }

        /// <summary>The attributes that differ from a default style.</summary>
        public System.Collections.Hashtable ToHashtable()
        {
            System.Collections.Hashtable h = new System.Collections.Hashtable();
            TextStyle d = new TextStyle();
            // f doubles from Bold up to Link, visiting every single flag.
            for (StyleFlag f = StyleFlag.Bold; f <= StyleFlag.Link; f = (StyleFlag)((int)f << 1))
                if (!object.Equals(Get(f), d.Get(f))) h[f] = Get(f);
            return h;
        }

        public FontStyle FontStyle
        {
            get { return (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0); }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        IStyle IStyle.Apply(IStyle model, object flag)
        {
            // flag must be a StyleFlag and model a TextStyle, or the casts throw.
            return Apply((StyleFlag)flag, (TextStyle)model);
        }

        /// <summary>A copy of this style taking the features named by flag from the model.</summary>
        public TextStyle Apply(StyleFlag flag, TextStyle model)
        {
            // The receiver is unchanged; e.g. Apply(StyleFlag.Bold | StyleFlag.EmSize, model)
            // copies only weight and size from the model.
            TextStyle result = (TextStyle)MemberwiseClone();
            for (StyleFlag f = StyleFlag.Bold; f <= StyleFlag.Link; f = (StyleFlag)((int)f << 1))
                if ((flag & f) != 0) result.Set(f, model.Get(f));
            return result;
        }

        public override bool Equals(object obj)
        {
            TextStyle o = obj as TextStyle;
            if (o == null) return false;
            for (StyleFlag f = StyleFlag.Bold; f <= StyleFlag.Link; f = (StyleFlag)((int)f << 1))
                if (!object.Equals(Get(f), o.Get(f))) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes a subset of the fields Equals compares, so equal styles get equal hashes.
            return (Bold ? 1 : 0) ^ (Italic ? 2 : 0) ^ Underline << 2 ^ Strikeout << 4 ^ EmSize.GetHashCode()
                ^ ForeColor.GetHashCode() ^ (FontFamily == null ? 0 : FontFamily.GetHashCode());
        }
    }
}
