/*
 * Itemizes a string mixing Latin and Hebrew, shapes and places each item with GDI through NScribe,
 * and draws the runs into a bitmap, then checks where the dark pixels land. Itemize and ShapePlace
 * are helpers that both tests share. ShapePlace needs the font already selected into the
 * GdiGraphics, so the drawing test selects font and colour before its loop. The drawing test
 * advances a pen x by each run's placed width, and its final value bounds the ink check.
 */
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
        /// <summary>
        /// Latin letters and a Hebrew word, with neutral spaces between them.
        /// </summary>
        private const string Text = "abc \u05E9\u05DC\u05D5\u05DD def";

        /// <summary>
        /// Runs Script.Itemize over the whole string with a fresh ScriptControl and a state whose
        /// base direction is level; Arabic digit context is on only for a right-to-left base.
        /// </summary>
        private static SizedArray<ScriptItem> Itemize(string text, BidiLevel level)
        {
            ScriptState state = new ScriptState();
            state.BidiLevel = level;
            state.ArabicNumContext = level == BidiLevel.RightToLeft;
            SizedArray<ScriptItem> items = new SizedArray<ScriptItem>();
            Script.Itemize(text.ToCharArray(), 0, text.Length, new ScriptControl(), state, items);
            return items;
        }

        /// <summary>Shapes and places one item with the font selected into g.</summary>
        private static float ShapePlace(GdiGraphics g, ScriptCache cache, string text, ScriptItem item, int len,
            SizedArray<ushort> glyphs, SizedArray<ushort> clust, SizedArray<ScriptVisattr> va, SizedArray<float> adv)
        {
            // Shape fills glyphs, clusters and visual attributes for len characters from the
            // item's start. Place turns those glyphs into advances in adv and returns the run's
            // total width, and its glyph offsets go to an array nobody reads.
            ScriptAnalysis a = item.A;
            Script.Shape(g, cache, text.ToCharArray(), item.CharPos, len, ref a, glyphs, clust, va);
            return Script.Place(g, cache, glyphs, va, ref a, adv, new SizedArray<GOffset>());
        }

        [Fact]
        public void NeutralOnlyTextHasTheInvariantLanguage()
        {
            // Spaces and a hyphen only, so a single item whose language is the invariant culture.
            SizedArray<ScriptItem> items = Itemize(" - ", BidiLevel.LeftToRight);
            Assert.Equal(1, items.Length);
            Assert.Equal(CultureInfo.InvariantCulture, items[0].A.ScriptProperties.Langid);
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
                // The pen x is in points and starts 10 right of the translated origin; right keeps
                // its final value for the ink bounds.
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
                        // The run length is the gap between this item's start and the next one's.
                        // Each run is drawn at the current pen x, and the pen then moves by the
                        // width Place returned.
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
                            // The text starts at 10+20 = 30 points across and 10+5 = 15 down,
                            // which is 40 and 20 pixels. The box allows one pixel either side,
                            // reaches right to (right+20)·4/3 pixels, and is 1.2 times a 12-point
                            // (16-pixel) line tall.
                            if (px >= 40 - 1 && px <= (right + 20) * 4 / 3 + 1 && py >= 20 - 1 && py <= 20 + 16 * 1.2 + 1) inside++;
                            else outside++;
                        }
                Assert.True(inside > 100, "ink " + inside);
                // Every dark pixel must fall inside that box.
                Assert.Equal(0, outside);
            }
        }
    }
}
