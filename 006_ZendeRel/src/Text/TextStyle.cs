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
        AtLeastOneWordFlag = 256 * 2,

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
}
