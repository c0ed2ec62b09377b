using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using NScribe;
using Xunit;

namespace Tests.Shaping
{
    /// <summary>
    /// Text layout jobs through NScribe's own calls, the way ZendeRel's text layout makes them.
    /// </summary>
    public class NScribeTests
    {
        private const string Text = "abc \u05E9\u05DC\u05D5\u05DD def";

        private static SizedArray<ScriptItem> Itemize(string text, BidiLevel level)
        {
            ScriptState state = new ScriptState();
            state.BidiLevel = level;
            state.ArabicNumContext = level == BidiLevel.RightToLeft;
            SizedArray<ScriptItem> items = new SizedArray<ScriptItem>();
            Script.Itemize(text.ToCharArray(), 0, text.Length, new ScriptControl(), state, items);
            return items;
        }

        private static string Runs(string text, SizedArray<ScriptItem> items)
        {
            string s = "";
            for (int j = 0; j < items.Length; j++)
                s += "[" + text.Substring(items[j].CharPos, items[j + 1].CharPos - items[j].CharPos) + "]" + (int) items[j].A.S.BidiLevel;
            return s;
        }

        /// <summary>Shapes and places one item with the font selected into g.</summary>
        private static float ShapePlace(GdiGraphics g, ScriptCache cache, string text, ScriptItem item, int len,
            SizedArray<ushort> glyphs, SizedArray<ushort> clust, SizedArray<ScriptVisattr> va, SizedArray<float> adv)
        {
            ScriptAnalysis a = item.A;
            Script.Shape(g, cache, text.ToCharArray(), item.CharPos, len, ref a, glyphs, clust, va);
            return Script.Place(g, cache, glyphs, va, ref a, adv, new SizedArray<GOffset>());
        }

        [Fact]
        public void LatinAndHebrewItemizeIntoRunsOfTheirLevels()
        {
            SizedArray<ScriptItem> items = Itemize(Text, BidiLevel.LeftToRight);
            Assert.Equal("[abc ]0[\u05E9\u05DC\u05D5\u05DD]1[ def]0", Runs(Text, items));
            Assert.Equal(Text.Length, items[items.Length].CharPos);
            Assert.True(items[1].A.ScriptProperties.Complex);
            Assert.Equal("he", items[1].A.ScriptProperties.Langid.TwoLetterISOLanguageName);

            // In a right-to-left paragraph Latin and numbers rise to level 2, each a run of its own, and the
            // spaces between different directions take the paragraph's level.
            string mixed = "12 abc \u05D0\u05D1 3.5%";
            Assert.Equal("[12]2[ ]1[abc]2[ \u05D0\u05D1 ]1[3.5%]2", Runs(mixed, Itemize(mixed, BidiLevel.RightToLeft)));
            // A tab is an item of the control script.
            SizedArray<ScriptItem> tabbed = Itemize("a\tb", BidiLevel.LeftToRight);
            Assert.Equal(3, tabbed.Length);
            Assert.True(tabbed[1].A.ScriptProperties.Control);
        }

        [Fact]
        public void NeutralOnlyTextHasTheInvariantLanguage()
        {
            SizedArray<ScriptItem> items = Itemize(" - ", BidiLevel.LeftToRight);
            Assert.Equal(1, items.Length);
            Assert.Equal(CultureInfo.InvariantCulture, items[0].A.ScriptProperties.Langid);
        }

        [Fact]
        public void ShapedRunsPlaceToTheFontsMeasuredWidths()
        {
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("DejaVu Sans", 16, GraphicsUnit.Pixel))
            using (Graphics measure = Graphics.FromImage(new Bitmap(1, 1)))
            {
                SizedArray<ScriptItem> items = Itemize(Text, BidiLevel.LeftToRight);
                StringFormat sf = (StringFormat) StringFormat.GenericTypographic.Clone();
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                using (GdiGraphics gg = new GdiGraphics(GdiUnit.Pixel, FontQuality.Antialiased, g))
                using (GdiFont gf = new GdiFont(font, gg))
                using (ScriptCache cache = new ScriptCache())
                {
                    gg.Select(gf);
                    TextMetric tm = gf.GetMetric(gg);
                    FontFamily ff = font.FontFamily;
                    Assert.Equal(16f * ff.GetCellAscent(font.Style) / ff.GetEmHeight(font.Style), tm.Ascent, 0);
                    Assert.Equal(16f * ff.GetCellDescent(font.Style) / ff.GetEmHeight(font.Style), tm.Descent, 0);

                    SizedArray<ushort> glyphs = new SizedArray<ushort>(), clust = new SizedArray<ushort>();
                    SizedArray<ScriptVisattr> va = new SizedArray<ScriptVisattr>();
                    SizedArray<float> adv = new SizedArray<float>();
                    float width = ShapePlace(gg, cache, Text, items[1], 4, glyphs, clust, va, adv);
                    // Hebrew comes out in visual order: the last letter is the first glyph.
                    Assert.Equal('\u05DD', (char) glyphs[0]);
                    Assert.Equal(3, clust[0]);
                    string hebrew = Text.Substring(4, 4);
                    for (int i = 0; i < 4; i++)
                        Assert.Equal(Math.Round(measure.MeasureString(hebrew[3 - i].ToString(), font, PointF.Empty, sf).Width), adv[i]);
                    Assert.Equal(measure.MeasureString(hebrew, font, PointF.Empty, sf).Width, width, 0);
                }
            }
        }

        [Fact]
        public void DrawnRunsLeaveInkWhereTheTextIs()
        {
            using (Bitmap bmp = new Bitmap(200, 60))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("DejaVu Sans", 12, GraphicsUnit.Point))
            {
                g.Clear(Color.White);
                // Points at 96 dpi are 4/3 pixel; the translation moves the text 20x5 points.
                g.PageUnit = GraphicsUnit.Point;
                g.TranslateTransform(20, 5);
                SizedArray<ScriptItem> items = Itemize(Text, BidiLevel.LeftToRight);
                float x = 10, right;
                using (GdiGraphics gg = new GdiGraphics(GdiUnit.Point, FontQuality.Antialiased, g))
                using (GdiFont gf = new GdiFont(font, gg))
                using (ScriptCache cache = new ScriptCache())
                {
                    gg.Select(gf);
                    gg.Select(Color.Black);
                    for (int j = 0; j < items.Length; j++)
                    {
                        SizedArray<ushort> glyphs = new SizedArray<ushort>(), clust = new SizedArray<ushort>();
                        SizedArray<ScriptVisattr> va = new SizedArray<ScriptVisattr>();
                        SizedArray<float> adv = new SizedArray<float>();
                        float w = ShapePlace(gg, cache, Text, items[j], items[j + 1].CharPos - items[j].CharPos, glyphs, clust, va, adv);
                        Script.TextOut(gg, cache, x, 10, items[j].A, glyphs, adv, null, null);
                        x += w;
                    }
                    right = x;
                }
                // The Graphics has its HDC back and draws again.
                g.FillRectangle(Brushes.White, 0, 0, 1, 1);

                int inside = 0, outside = 0;
                for (int px = 0; px < bmp.Width; px++)
                    for (int py = 0; py < bmp.Height; py++)
                        if (bmp.GetPixel(px, py).R < 128)
                        {
                            if (px >= 40 - 1 && px <= (right + 20) * 4 / 3 + 1 && py >= 20 - 1 && py <= 20 + 16 * 1.2 + 1) inside++;
                            else outside++;
                        }
                Assert.True(inside > 100, "ink " + inside);
                Assert.Equal(0, outside);
            }
        }

        [Fact]
        public void HitTestingAnRtlRunFindsItsCharacters()
        {
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("DejaVu Sans", 16, GraphicsUnit.Pixel))
            using (GdiGraphics gg = new GdiGraphics(GdiUnit.Pixel, FontQuality.Antialiased, g))
            using (GdiFont gf = new GdiFont(font, gg))
            using (ScriptCache cache = new ScriptCache())
            {
                gg.Select(gf);
                ScriptItem item = Itemize(Text, BidiLevel.LeftToRight)[1];
                SizedArray<ushort> glyphs = new SizedArray<ushort>(), clust = new SizedArray<ushort>();
                SizedArray<ScriptVisattr> va = new SizedArray<ScriptVisattr>();
                SizedArray<float> adv = new SizedArray<float>();
                float width = ShapePlace(gg, cache, Text, item, 4, glyphs, clust, va, adv);

                // The first character starts at the right edge and the last ends at the left.
                Assert.Equal(width, Script.CPtoX(0, false, clust, va, adv, item.A));
                Assert.Equal(width - adv[3], Script.CPtoX(0, true, clust, va, adv, item.A));
                Assert.Equal(0, Script.CPtoX(3, true, clust, va, adv, item.A));
                int trailing;
                Assert.Equal(3, Script.XtoCP(1, clust, va, adv, item.A, out trailing));
                Assert.Equal(1, trailing);
                Assert.Equal(0, Script.XtoCP(width - 1, clust, va, adv, item.A, out trailing));
                Assert.Equal(0, trailing);
                Assert.Equal(-1, Script.XtoCP(width + 5, clust, va, adv, item.A, out trailing));
                Assert.Equal(4, Script.XtoCP(-5, clust, va, adv, item.A, out trailing));
            }
        }

        [Fact]
        public void BreaksAndJustificationFollowTheCharacters()
        {
            string text = "one two-three  four\u0301";
            ScriptLogAttr[] attrs = new ScriptLogAttr[text.Length];
            ScriptAnalysis a = Itemize(text, BidiLevel.LeftToRight)[0].A;
            Script.Break(text.ToCharArray(), 0, text.Length, a, attrs, 0);
            string soft = "", stops = "";
            for (int i = 0; i < text.Length; i++)
            {
                if (attrs[i].SoftBreak) soft += i + " ";
                if (!attrs[i].CharStop) stops += i;
            }
            Assert.Equal("4 8 15 ", soft);
            Assert.True(attrs[3].WhiteSpace && !attrs[4].WhiteSpace && attrs[8].WordStop);
            Assert.Equal("19", stops);

            // Widths given per character come back per glyph, reversed in a right-to-left run, in an array
            // longer than its first capacity.
            string hebrew = "\u05D0\u05D1\u05D2 \u05D3\u05D4\u05D5 \u05D6\u05D7\u05D8 \u05D9";
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("DejaVu Sans", 16, GraphicsUnit.Pixel))
            using (GdiGraphics gg = new GdiGraphics(GdiUnit.Pixel, FontQuality.Antialiased, g))
            using (GdiFont gf = new GdiFont(font, gg))
            using (ScriptCache cache = new ScriptCache())
            {
                gg.Select(gf);
                ScriptItem item = Itemize(hebrew, BidiLevel.RightToLeft)[0];
                SizedArray<ushort> glyphs = new SizedArray<ushort>(), clust = new SizedArray<ushort>();
                SizedArray<ScriptVisattr> va = new SizedArray<ScriptVisattr>();
                SizedArray<float> adv = new SizedArray<float>(), dx = new SizedArray<float>(), justify = new SizedArray<float>();
                ShapePlace(gg, cache, hebrew, item, hebrew.Length, glyphs, clust, va, adv);
                Script.GetLogicalWidths(item.A, clust, adv, va, dx);
                Assert.Equal(adv[hebrew.Length - 1], dx[0]);
                dx[3] += 7;
                Script.ApplyLogicalWidth(dx, clust, va, adv, ref item.A, justify);
                Assert.Equal(hebrew.Length, justify.Length);
                Assert.Equal(adv[hebrew.Length - 4] + 7, justify[hebrew.Length - 4]);
                Assert.Equal(adv[0], justify[0]);
            }
        }
    }
}
