/*
 * Tests the rich text view, its document model, layout, painting, printed pagination and RTF round
 * trips. Input goes through the view's protected key and mouse handlers via Call, so the view
 * reacts as it would to real events. Styles are read back from the document's stored attributes
 * with StyleAt, and character offsets are turned into click points with At. The layout tests build
 * a DocumentUI over a one-pixel bitmap's graphic source and paint into bitmaps to count coloured
 * pixels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NRichEdit;
using ZendeRel.Text;
using ZendeRel.Text.RtfRead;
using ZendeRel.Text.RtfWrite;
using Xunit;

namespace Tests.Text
{
    /// <summary>The rich text editor through its own calls, in a form under Xvfb; input handlers are called as the window system would.</summary>
    [Collection("ZendeRel UI")]
    public class TextEditorTests
    {
        static void Call(object target, string name, params object[] args)
        {
            // Takes the first method of any visibility whose name and parameter count match, so
            // same-count overloads resolve by declaration order. Exceptions thrown by a handler
            // arrive wrapped in TargetInvocationException.
            target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        static TextView View(string text)
        {
            var f = new Form { Size = new Size(320, 240) };
            var v = new TextViewEx { Dock = DockStyle.Fill };
            f.Controls.Add(v);
            // The form is shown and pending messages are pumped before the text is set, so the
            // view is on screen when the test starts typing or clicking.
            f.Show();
            Application.DoEvents();
            v.Text = text;
            v.Select(0, 0);
            return v;
        }

        static void Key(TextView v, Keys k) { Call(v, "OnKeyDown", new KeyEventArgs(k)); }

        static void Type(TextView v, string s) { foreach (char c in s) Call(v, "OnKeyPress", new KeyPressEventArgs(c)); }

        /// <summary>
        /// Builds the style from the raw attributes stored at one offset, so the check sees what
        /// the document holds rather than what the view reports for the caret.
        /// </summary>
        static TextStyle StyleAt(Document d, int offset) { return new TextStyle(d.TextStyle.GetAttributes(offset).Attributes); }

        /// <summary>The control point in the middle of the character at offset.</summary>
        static Point At(TextView v, int offset)
        {
            RectangleF ch, line;
            v.DocumentUI.GetNextChar(offset, out ch, out line);
            return new Point((int)(ch.X + 3 + 1), (int)(line.Y + 3 + line.Height / 2));
        }

        static string TempImage(Color c)
        {
            // The name depends only on the colour, so two calls with the same colour write the
            // same file. The 30-pixel width is what the picture layout test expects to be added.
            string file = Path.Combine(Path.GetTempPath(), "textview-" + c.Name + ".png");
            using (var b = new Bitmap(30, 20)) { using (var g = Graphics.FromImage(b)) g.Clear(c); b.Save(file); }
            return file;
        }

        [Fact]
        public void TypingInsertsAtTheCaretWithTheTypingStyle()
        {
            var v = View("ab\n");
            Key(v, Keys.Right);
            // With nothing selected, setting Bold changes the typing style for the next inserted
            // characters rather than any existing text.
            v.Bold = true;
            Type(v, "XY");
            Key(v, Keys.Enter);
            // Right moves the caret from 0 to 1, typing puts XY at offsets 1 and 2, and Enter
            // breaks the line at 3. That leaves the caret at 4, at the start of the new line.
            Assert.Equal("aXY\nb\n", v.Text);
            Assert.True(StyleAt(v.Document, 1).Bold);
            Assert.False(StyleAt(v.Document, 0).Bold);
            Assert.Equal(4, v.SelectionStart);
        }

        [Fact]
        public void MouseAndKeysSelect()
        {
            var v = View("hello world\nsecond line");
            // Pressing at offset 6 and dragging to offset 11 covers exactly the characters 6 to
            // 10.
            var mouse = new MouseEventArgs(MouseButtons.Left, 1, At(v, 6).X, At(v, 6).Y, 0);
            Call(v, "OnMouseDown", mouse);
            Point end = At(v, 11);
            Call(v, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, end.X, end.Y, 0));
            Call(v, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, end.X, end.Y, 0));
            Assert.Equal("world", v.Selection().ToString());
            // Down collapses the selection and moves the caret onto line index 1.
            Key(v, Keys.Down);
            Assert.Equal(0, v.SelectionLength);
            Assert.Equal(1, v.Document.Text.GetLineIndex(v.SelectionStart));
            Key(v, Keys.Home);
            Key(v, Keys.Shift | Keys.Control | Keys.Right);
            Key(v, Keys.Shift | Keys.End);
            Assert.Equal("second line", v.Selection().ToString());
            // A double click on offset 1 selects the word under it together with its trailing
            // space.
            Call(v, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, At(v, 1).X, At(v, 1).Y, 0));
            Assert.Equal("hello ", v.Selection().ToString());
        }

        [Fact]
        public void BackspaceAndDeleteRemoveCharactersOrTheSelection()
        {
            var v = View("abcdef");
            v.Select(3, 0);
            // Backspace at 3 removes the c and leaves the caret at 2; Delete then removes the d,
            // giving abef.
            Key(v, Keys.Back);
            Key(v, Keys.Delete);
            Assert.Equal("abef", v.Text);
            v.Select(1, 2);
            Key(v, Keys.Delete);
            Assert.Equal("af", v.Text);
            v.Select(0, 0);
            // Backspace at offset 0 has nothing before it, so the text is unchanged.
            Key(v, Keys.Back);
            Assert.Equal("af", v.Text);
        }

        [Fact]
        public void CutAndPasteKeepTheStyles()
        {
            var v = View("one two");
            v.Select(4, 3);
            v.Italic = true;
            // Cut and paste go through the clipboard. The pasted text keeps its italic, and the
            // caret ends after it at offset 3.
            Key(v, Keys.Control | Keys.X);
            Assert.Equal("one ", v.Text);
            v.Select(0, 0);
            Key(v, Keys.Control | Keys.V);
            Assert.Equal("twoone ", v.Text);
            Assert.True(StyleAt(v.Document, 0).Italic);
            Assert.Equal(3, v.SelectionStart);
        }

        [Fact]
        public void StylingTheSelectionSetsEachAttribute()
        {
            var v = View("plain styled plain\nnext");
            // Offsets 6 to 11 hold the word styled. Offset 8 lies inside it, and offset 12, the
            // following space, must keep the default style.
            v.Select(6, 6);
            v.Bold = true; v.Italic = true; v.Underline = 2; v.Strikeout = 1; v.EmSize = 20;
            v.TextColor = Color.Red; v.FontFamily = "Serif"; v.TextAlignment = TextAlignment.Center;
            var s = StyleAt(v.Document, 8);
            Assert.True(s.Bold && s.Italic);
            Assert.Equal(2, s.Underline);
            Assert.Equal(1, s.Strikeout);
            Assert.Equal(20f, s.EmSize);
            Assert.Equal(Color.Red, s.ForeColor);
            Assert.Equal("Serif", s.FontFamily);
            Assert.Equal(new TextStyle(), StyleAt(v.Document, 12));
            Assert.Equal(TextAlignment.Center, v.TextAlignment);
            // Offset 20 is on the second paragraph, which starts at 19. Alignment belongs to the
            // paragraph, so there it is still Natural.
            v.Select(20, 0);
            Assert.Equal(TextAlignment.Natural, v.TextAlignment);
            v.Select(7, 2);
            // Bold reads true because both selected characters are bold. Clearing it affects only
            // offsets 7 and 8, so offset 10 stays bold.
            Assert.True(v.Bold);
            v.Bold = false;
            Assert.False(StyleAt(v.Document, 8).Bold);
            Assert.True(StyleAt(v.Document, 10).Bold);
        }

        [Fact]
        public void RibbonPanelStylesTheSelectionAndFollowsIt()
        {
            var v = View("one two\nthree");
            var panel = new TextRibbonPanel { CurrentTextColor = Color.Green };
            v.Select(4, 3);
            panel.TextView = v;
            panel.Bold = true;
            panel.CurrentUnderline = 2;
            // The colour was set before the panel had a view; assigning it again is what applies
            // it to the selection.
            panel.CurrentTextColor = panel.CurrentTextColor;
            panel.TextAlignment = TextAlignment.Right;
            var s = StyleAt(v.Document, 5);
            Assert.True(s.Bold);
            Assert.Equal(2, s.Underline);
            Assert.Equal(Color.Green, s.ForeColor);
            Assert.Equal(TextAlignment.Right, v.TextAlignment);
            v.Select(0, 1);
            // After the selection moves onto the unstyled o at offset 0, the panel's Bold follows
            // it and reads false.
            Assert.False(panel.Bold);
            panel.TextView = null;
            // A panel detached from its view no longer changes the text.
            panel.Bold = true;
            Assert.False(StyleAt(v.Document, 0).Bold);
        }

        [Fact]
        public void UndoAndRedoReplayEdits()
        {
            var v = View("text");
            v.Select(0, 4);
            v.Bold = true;
            v.Select(4, 0);
            Type(v, "!");
            // The keys and the public Undo and Redo share one history. Two undos step back through
            // the typing and then the bold, and two redos replay them in that order.
            Key(v, Keys.Control | Keys.Z);
            Assert.Equal("text", v.Text);
            v.Undo();
            Assert.False(StyleAt(v.Document, 0).Bold);
            Key(v, Keys.Control | Keys.Y);
            v.Redo();
            Assert.Equal("text!", v.Text);
            Assert.True(StyleAt(v.Document, 0).Bold);
        }

        [Fact]
        public void InsertedPictureTakesItsCharacterAndWidth()
        {
            var v = View("ab");
            float before = v.DocumentUI.DocumentPreferredSize.Width;
            v.Select(1, 0);
            v.ReplaceSelection(new ImageGraphic(TempImage(Color.Green)));
            // The picture takes one character in the text, the object replacement character, at
            // offset 1, and the graphic records that location.
            Assert.Equal("a" + Document.OBJECT_REPLACEMENT_CHARACTER + "b", v.Text);
            Assert.Equal(1, v.Document.Graphics[0].Location);
            // The preferred width grows by the 30-pixel width of the image, compared to zero
            // decimal places.
            Assert.Equal(before + 30, v.DocumentUI.DocumentPreferredSize.Width, 0);
            // A missing file fails when the graphic is constructed, not later at layout.
            Assert.Throws<FileNotFoundException>(() => new ImageGraphic("/nonexistent.png"));
        }

        [Fact]
        public void LinkIsSetOnTheSelectionAndFollowed()
        {
            var v = View("see the site");
            v.Select(8, 4);
            v.Link = "http://example.com";
            string followed = null;
            v.LinkClicked += (s, e) => followed = e.LinkText;
            // Offset 2 lies outside the linked range 8 to 11, so nothing is followed. Offset 9 is
            // inside, so LinkClicked receives the link text.
            Assert.False(v.FollowLink(2));
            Assert.True(v.FollowLink(9));
            Assert.Equal("http://example.com", followed);
            v.Link = null;
            Assert.False(v.FollowLink(9));
        }

        [Fact]
        public void FindHonoursDirectionCaseWordAndLoop()
        {
            // Offsets: Cat at 0, cat at 4, concat at 8 with its cat at 11, and cat at 15.
            var v = View("Cat cat concat cat");
            var o = new FindOption { Start = 1 };
            // A case-insensitive search from 1 skips Cat at 0 and finds 4. With the third argument
            // true, the match also becomes the selection.
            Assert.Equal(4, v.Find("cat", o, true));
            Assert.Equal("cat", v.Selection().ToString());
            o.MatchCase = true; o.Start = 0;
            // Matching case, a search from 0 cannot take Cat, so it finds 4.
            Assert.Equal(4, v.Find("cat", o, false));
            o.WholeWord = true; o.Start = 5;
            // Whole-word matching from 5 skips the cat inside concat at 11 and finds 15.
            Assert.Equal(15, v.Find("cat", o, false));
            o.Forward = false; o.Start = 15;
            // Searching backward from 15 does not count the match at 15 itself and finds 4.
            Assert.Equal(4, v.Find("cat", o, false));
            o.Forward = true; o.Start = 16;
            // Forward from 16 there is no later match, so the search wraps around to 4. With Loop
            // off, the same search returns -1.
            Assert.Equal(4, v.Find("cat", o, false));
            o.Loop = false;
            Assert.Equal(-1, v.Find("cat", o, false));
            v.Select(4, 3);
            v.ReplaceSelection("dog");
            Assert.Equal("Cat dog concat cat", v.Text);
        }

        static Bitmap Paint(DocumentUI ui, int w, int h)
        {
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Paints the given rectangle of the document onto a white background, so counted
                // non-white pixels come from the text.
                ui.Paint(new PaintUIEventArg(g, new RectangleF(0, 0, w, h)));
            }
            return bmp;
        }

        static int Count(Bitmap b, Func<Color, bool> p)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++) for (int y = 0; y < b.Height; y++) if (p(b.GetPixel(x, y))) n++;
            return n;
        }

        [Fact]
        public void LayoutWrapsWithinTheWidthAndPaintsStyledText()
        {
            var doc = new Document("red words that wrap over several rows here");
            doc.SetTextStyle(0, 3, StyleFlag.ForeColor, Color.Red);
            var bmp0 = new Bitmap(1, 1);
            var ui = new DocumentUI(DocumentUI.GetSource(bmp0)) { LineWidth = 100 };
            ui.Document = doc;
            var rows = ui.VisualLines.ToList();
            // At a 100-unit line width the sentence needs more than two rows.
            Assert.True(rows.Count > 2);
            // No row after the first begins with a space, so the space at each break stays on the
            // row before it.
            Assert.All(rows.Skip(1), r => Assert.NotEqual(' ', r.Frag[0]));
            // The row fragments add up to the document length, so no character is lost or repeated
            // by wrapping.
            Assert.Equal(doc.Length, rows.Sum(r => r.Frag.Length));
            // More than ten strongly red pixels show that the ForeColor style on the first three
            // characters is painted.
            Assert.True(Count(Paint(ui, 120, 100), c => c.R > 200 && c.G < 80) > 10);
            ui.CurvePath = null;
            // CurvePath can be given a path and cleared back to null.
            using (var path = new GraphicsPath()) { path.AddLine(0, 50, 300, 50); ui.CurvePath = path; }
            ui.CurvePath = null;
            Assert.Null(ui.CurvePath);
        }

        [Fact]
        public void PrintingWholeLinesPagesThroughTheDocument()
        {
            var doc = new Document(string.Join("\n", Enumerable.Range(1, 10).Select(i => "line " + i)));
            var ui = new DocumentUI(DocumentUI.GetSource(new Bitmap(1, 1))) { Printing = true };
            ui.Document = doc;
            float lineHeight = ui.LogicalLines[0].LineHeight, top = 0;
            int pages = 0;
            // The page holds 4.5 line heights.
            using (var page = new Bitmap(200, (int)(lineHeight * 4.5)))
            using (var g = Graphics.FromImage(page))
                while (top < ui.DocumentHeight && pages < 10)
                {
                    var e = new PaintUIEventArg(g, new RectangleF(0, top, 200, page.Height)) { Printing = true, WholeLine = true };
                    // Paint returns the top to use for the next page. In whole-line mode each page
                    // takes only the four lines that fit completely, so ten lines need 4, 4 and 2,
                    // which makes three pages. The page count check ends the loop if the top ever
                    // stops advancing.
                    top = ui.Paint(e);
                    pages++;
                }
            Assert.Equal(3, pages);
        }

        [Fact]
        public void RtfExportReadsBackTextStylesAlignmentAndPictures()
        {
            // The braces, backslash and accented letter need escaping in RTF, so the round trip
            // checks that they survive.
            var doc = new Document("Centered {x} \\ é\nJustified\nRight");
            // The style covers offsets 0 to 7, the word Centered; the paragraph styles are set at
            // each line's start offset.
            doc.SetTextStyle(0, 8, StyleFlag.Bold, true);
            doc.SetTextStyle(0, 8, StyleFlag.ForeColor, Color.Blue);
            doc.SetLineStyle(0, 0, LineStyleFlag.ParagraphStyle, TextAlignment.Center);
            doc.SetLineStyle(doc.Text.GetLineOffset(1), 0, LineStyleFlag.ParagraphStyle, TextAlignment.Justified);
            doc.SetLineStyle(doc.Text.GetLineOffset(2), 0, LineStyleFlag.ParagraphStyle, TextAlignment.Right);
            doc.Insert(doc.Length, new Document(new ImageGraphic(TempImage(Color.Blue))));
            string rtf = new DocumentWriter().GetRtf(doc);
            Assert.StartsWith("{\\rtf1", rtf);
            Document back = RtfReader.GetDocument(rtf);
            Assert.Equal(doc.ToString(), back.ToString());
            var align = Enumerable.Range(0, 3).Select(i => new LineStyle(back.LineStyle.GetAttributes(i).Attributes).ParagraphStyle).ToArray();
            Assert.Equal(new[] { TextAlignment.Center, TextAlignment.Justified, TextAlignment.Right }, align);
            Assert.True(StyleAt(back, 2).Bold);
            // Colours are compared through ToArgb because Color equality also compares whether a
            // colour is named, and a colour read back from RTF is not.
            Assert.Equal(Color.Blue.ToArgb(), StyleAt(back, 2).ForeColor.ToArgb());
            // Offset 9 is the opening brace, outside the bold range.
            Assert.False(StyleAt(back, 9).Bold);
            Assert.IsType<ImageGraphic>(back.Graphics[0].Value);
        }

        /// <summary>Reads the protected caret boxes of an offset.</summary>
        class Boxes : DocumentUI
        {
            public Boxes(GraphicSource gs) : base(gs) { }
            public RectangleF[] At(int offset)
            {
                int s, l;
                // GetOffsetLocation is protected, so this subclass exposes the next-character and
                // previous-character boxes at an offset.
                var i = GetOffsetLocation(offset, out s, out l);
                return new[] { i.NextChar, i.PreviousChar };
            }
        }

        [Fact]
        public void PreviousCharacterBoxEndsAtTheCaretOnItsOwnLine()
        {
            var ui = new Boxes(DocumentUI.GetSource(new Bitmap(1, 1))) { LineWidth = -1 };
            ui.Document = new Document("ab\ncd");
            var inLine = ui.At(1);
            Assert.Equal(inLine[0].X, inLine[1].X, 1);
            // Inside a line, the previous character's box starts at the caret and has a negative
            // width, so it extends left from the caret.
            Assert.True(inLine[1].Width < 0);
            var lineStart = ui.At(3);
            // At offset 3, the start of the second line, the previous character is the line break
            // at 2. Its box sits at the X of offset 2's next-character box on the row above, not
            // at the caret.
            Assert.Equal(ui.At(2)[0].X, lineStart[1].X, 1);
            Assert.True(lineStart[1].Y < lineStart[0].Y);
        }

        [Fact]
        public void ScriptSettingsKnowTheRuntimesCultures()
        {
            // ja-JP counts as installed, while null is answered false instead of throwing.
            Assert.True(ScriptSettings.IsInstalled(new System.Globalization.CultureInfo("ja-JP")));
            Assert.False(ScriptSettings.IsInstalled(null));
        }
    }
}
