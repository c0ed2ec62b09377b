using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using NScribe;
using NScribe.Rendering;

namespace ZendeRel.Text
{
    /// <summary>
    /// A piece of a line in one script, one direction and one style, shaped into glyphs. Its
    /// offsets count from the start of its line's fragment.
    /// </summary>
    public class ScriptRun
    {
        public LineRun Line;
        public int FragOffset;
        public int FragLength;
        public LocatedGraphic DocObject;
        public TextStyle Style;
        public ScriptAnalysis A;
        public bool ControlRun;
        public float Width;
        public float AvgCharWidth;
        /// <summary>Height above and below the line's base line, with the base line shift.</summary>
        public float Ascent, Descent;
        /// <summary>The font's own ascent, and how far the base line is raised.</summary>
        public float FontAscent, Shift;
        public SizedArray<ushort> Glyphs = new SizedArray<ushort>();
        public SizedArray<ushort> LogClust = new SizedArray<ushort>();
        public SizedArray<ScriptVisattr> VisAttr = new SizedArray<ScriptVisattr>();
        public SizedArray<float> Advances = new SizedArray<float>();
        public SizedArray<GOffset> Offsets = new SizedArray<GOffset>();
        /// <summary>The width of each character, in logical order.</summary>
        public float[] LogicalWidths;

        public ScriptRun(LineRun line)
        {
            Line = line;
        }

        public bool RightToLeft
        {
            get { return ((int)A.S.BidiLevel & 1) != 0; }
        }

        /// <summary>Shapes the characters and measures the glyphs; false when the text cannot be shaped.</summary>
        public bool ShapePlace(ScriptAnalysisEventArgs ea)
        {
            if (DocObject != null)
            {
                SizeF size = DocObject.Graphic.Size;
                Width = AvgCharWidth = size.Width;
                Ascent = FontAscent = size.Height;
                Descent = Shift = 0;
                Glyphs.Length = LogClust.Length = VisAttr.Length = Advances.Length = Offsets.Length = 1;
                Glyphs[0] = Document.OBJECT_REPLACEMENT_CHARACTER;
                LogClust[0] = 0;
                Advances[0] = Width;
                return true;
            }
            GdiFont font = ea.FontCache.GetFont(ea.Graphics.GdiGraphics, Style);
            ea.Graphics.Select(font);
            GdiGraphics g = ea.Graphics.GdiGraphics;
            ScriptCache cache = ea.FontCache.GetCache(font);
            try
            {
                Script.Shape(g, cache, Line.Frag.Array, Line.Frag.Offset + FragOffset, FragLength, ref A, Glyphs, LogClust, VisAttr);
                Script.Place(g, cache, Glyphs, VisAttr, ref A, Advances, Offsets);
            }
            catch (UniscribeException)
            {
                return false;
            }
            TextMetric tm = ea.FontCache.GetMetric(g, font);
            // Kerning and base line shift are in points; the em height gives units per point.
            float unit = Style.EmSize > 0 ? (tm.Height - tm.InternalLeading) / Style.EmSize : 1;
            float kern = Style.Kerning * unit;
            Width = 0;
            for (int i = 0; i < Advances.Length; i++)
            {
                if (kern != 0 && Advances[i] > 0)
                    Advances[i] = Math.Max(0, Advances[i] + kern);
                Width += Advances[i];
            }
            Shift = Style.BaseLineOffset * unit;
            FontAscent = tm.Ascent;
            Ascent = tm.Ascent + Shift;
            Descent = Math.Max(0, tm.Descent - Shift);
            AvgCharWidth = tm.AveCharWidth;
            return true;
        }

        public void GetLogicalWidths()
        {
            LogicalWidths = new float[FragLength];
            if (DocObject != null)
                LogicalWidths[0] = Width;
            else
                Script.GetLogicalWidths(A, LogClust, Advances, VisAttr, LogicalWidths, 0);
        }

        /// <summary>The x of an edge of a character, from the run's left edge.</summary>
        public float CPtoX(int cp, bool trailing)
        {
            return Script.CPtoX(cp, trailing, LogClust, VisAttr, Advances, A);
        }

        /// <summary>The character at x from the run's left edge, clipped to the run.</summary>
        public int XtoCP(float x, out int trailing)
        {
            int cp = Script.XtoCP(x, LogClust, VisAttr, Advances, A, out trailing);
            if (cp < 0) { cp = 0; trailing = 0; }
            if (cp >= FragLength) { cp = FragLength - 1; trailing = 1; }
            return cp;
        }

        /// <summary>Draws the glyphs with their left edge at x on the base line.</summary>
        public void Paint(ScriptAnalysisEventArgs ea, float x, float baseline, Color color)
        {
            GdiFont font = ea.FontCache.GetFont(ea.Graphics.GdiGraphics, Style);
            ea.Graphics.Select(font);
            ea.Graphics.Select(color);
            Script.TextOut(ea.Graphics.GdiGraphics, ea.FontCache.GetCache(font), x, baseline - Shift - FontAscent,
                A, Glyphs, Advances, null, Offsets);
        }

        /// <summary>A copy on the given line; with copyArrays it gets its own widths to change.</summary>
        public ScriptRun Clone(LineRun line, bool copyArrays)
        {
            ScriptRun r = (ScriptRun)MemberwiseClone();
            r.Line = line;
            if (copyArrays)
            {
                r.Advances = Copy(Advances);
                r.LogicalWidths = (float[])LogicalWidths.Clone();
            }
            return r;
        }

        private static SizedArray<T> Copy<T>(SizedArray<T> a)
        {
            SizedArray<T> c = new SizedArray<T>((T[])a.Values.Clone());
            c.Length = a.Length;
            return c;
        }

        public ScriptRunSummary ToSummary()
        {
            return new ScriptRunSummary(this);
        }
    }

    /// <summary>
    /// What a line keeps of a shaped run between uses; ToRun gives a working run again.
    /// </summary>
    public class ScriptRunSummary
    {
        internal readonly ScriptRun Run;

        public ScriptRunSummary(ScriptRun run)
        {
            Run = run.Clone(null, false);
        }

        public ScriptRun ToRun(ScriptAnalysisEventArgs ea)
        {
            return Run.Clone(ea.Line, false);
        }
    }

    /// <summary>
    /// The GDI fonts of text styles, with their script caches and metrics, made once per device
    /// unit and quality.
    /// </summary>
    public class FontCache : IDisposable
    {
        private Dictionary<string, GdiFont> fonts = new Dictionary<string, GdiFont>();
        private Dictionary<GdiFont, ScriptCache> caches = new Dictionary<GdiFont, ScriptCache>();
        private Dictionary<GdiFont, TextMetric> metrics = new Dictionary<GdiFont, TextMetric>();

        public GdiFont GetFont(GdiGraphics g, TextStyle style)
        {
            string family = style.FontFamily ?? SystemFonts.DefaultFont.FontFamily.Name;
            float size = Math.Max(1f, style.EmSize);
            string key = family + "|" + size + "|" + (int)style.FontStyle + "|" + g.GdiUnit + "|" + g.FontQuality
                + "|" + g.GetDeviceCaps(DeviceCapIndex.LogPixelsY);
            GdiFont f;
            if (!fonts.TryGetValue(key, out f) || f.Disposed)
            {
                using (Font font = new Font(family, size, style.FontStyle, GraphicsUnit.Point))
                    f = new GdiFont(font, g);
                fonts[key] = f;
            }
            return f;
        }

        public ScriptCache GetCache(GdiFont font)
        {
            ScriptCache c;
            if (!caches.TryGetValue(font, out c))
                caches[font] = c = new ScriptCache();
            return c;
        }

        public TextMetric GetMetric(GdiGraphics g, GdiFont font)
        {
            TextMetric m;
            if (!metrics.TryGetValue(font, out m))
                metrics[font] = m = font.GetMetric(g);
            return m;
        }

        public void Dispose()
        {
            foreach (TextMetric m in metrics.Values) m.Dispose();
            foreach (ScriptCache c in caches.Values) c.Dispose();
            foreach (GdiFont f in fonts.Values) f.Dispose();
            metrics.Clear();
            caches.Clear();
            fonts.Clear();
        }
    }

    /// <summary>
    /// The script state and control the layout itemizes text with.
    /// </summary>
    public class ScriptSettings
    {
        public ScriptState State;
        public ScriptControl Control;

        /// <summary>Whether the system has the given culture installed: the runtime knows its data.</summary>
        public static bool IsInstalled(CultureInfo culture)
        {
            if (culture == null) return false;
            foreach (CultureInfo c in CultureInfo.GetCultures(CultureTypes.AllCultures))
                if (c.Name == culture.Name) return true;
            return false;
        }
    }
}
