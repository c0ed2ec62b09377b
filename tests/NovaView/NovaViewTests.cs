/*
 * Drives the map editor through a real shown form. The View subclass feeds synthetic mouse and key
 * events to the control's own handlers and converts map coordinates to control points at 100%
 * zoom. Most tests build a document with NewMap, which keeps it in the static doc field that later
 * calls and the Reopened helper read. They then add branches with Add and check frames read
 * through a non-public property. Other tests cover copy and paste, printing and bitmap export, the
 * outline view, attributed-text conversion, and a save-and-reopen cycle whose drawing is scanned
 * for coloured pixels.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using Xunit;

namespace Tests.NovaView
{
    /// <summary>A map view in a shown form, driven by its own mouse and key handlers.</summary>
    class View : global::MineTro.GUI.NovaView
    {
        public readonly Form Form = new Form { ClientSize = new Size(900, 700) };

        /// <summary>
        /// The view fills the form's 900×700 client area, and the form is shown before the map is
        /// assigned and the root centred.
        /// </summary>
        public View(NMMap map)
        {
            Dock = DockStyle.Fill;
            Form.Controls.Add(this);
            Form.Show();
            Document = map;
            CenterRoot();
        }

        public static RectangleF Frame(NMGraphic g)
        {
            // Reads NMGraphic's non-public Frame property by reflection; the rectangle is in map
            // coordinates.
            return (RectangleF)typeof(NMGraphic).GetProperty("Frame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
        }

        /// <summary>The control point over a map point (the view is at 100%).</summary>
        public Point At(PointF p)
        {
            // o is the map point under the control's origin, and subtracting it gives the control
            // point. For example, o=(-100,-50) puts map point (20,30) at (120,80), and rounding
            // picks the nearest pixel.
            PointF o = ToClient(Point.Empty);
            return Point.Round(new PointF(p.X - o.X, p.Y - o.Y));
        }

        public Point At(NMMapBranch b)
        {
            // Aims at the centre of the branch's main graphic.
            RectangleF f = Frame(b.MainGraphic());
            return At(new PointF(f.X + f.Width / 2, f.Y + f.Height / 2));
        }

        public void Click(Point p, int clicks = 1)
        {
            // A press and a release at one point with the same click count; passing 2 reports the
            // pair as a double click.
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0));
        }

        public void Drag(Point from, Point to)
        {
            // A press, a move to the midpoint, a move to the target and a release, with the left
            // button held through both moves.
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, (from.X + to.X) / 2, (from.Y + to.Y) / 2, 0));
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        /// <summary>
        /// Each character goes to OnKeyPress separately, in order.
        /// </summary>
        public void Type(string s) { foreach (char c in s) OnKeyPress(new KeyPressEventArgs(c)); }
    }

    public class NovaViewTests
    {
        /// <summary>
        /// Set by NewMap and read afterwards, so each test works on the document from its own
        /// latest NewMap call.
        /// </summary>
        static NMMapsDoc doc;

        static NMMap NewMap()
        {
            // Uses controlled layout, a first-level gap of 50, 12 between siblings and 30 as the
            // repel distance; the layout test checks these values against the frames.
            doc = NMHelper.CreateDocument();
            NMMap m = (NMMap)doc.ObjectInMapsAtIndex(0);
            doc.PublicSetLayoutAssistanceMode((int)LayoutAssistanceMode.Controlled);
            doc.PublicSetFirstLevelSpacing(50);
            doc.PublicSetSpacingBetweenChildren(12);
            doc.PublicSetRepelDistance(30);
            return m;
        }

        static NMMapBranch Add(NMMapBranch parent, string text)
        {
            NMMap m = parent.Map();
            // Clearing the selection first leaves the parent's text area as the only selection, so
            // the new child goes under parent. The new branch is then taken to be the parent's
            // last child.
            m.RemoveAllSelectedGraphics();
            parent.EnclosedTextArea().TryToSelect();
            m.PublicCreateChildrenOfTypeCustomBranchName(2, text);
            return (NMMapBranch)parent.ObjectInChildrenAtIndex(parent.CountOfChildren() - 1);
        }

        static string Text(NMMapBranch b) { return b.EnclosedTextArea().Text().String(); }

        static RectangleF F(NMMapBranch b) { return View.Frame(b.MainGraphic()); }

        [Fact]
        public void LayoutFollowsSpacingsOrderingAndHideLevel()
        {
            NMMap m = NewMap();
            doc.PublicSetOrderingMode((int)ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_RIGHTFIRST);
            // Down-both-sides-right-first ordering puts k[0] and k[1] right of the root and k[2]
            // and k[3] left of it, each side stacked downward.
            var k = Enumerable.Range(0, 4).Select(i => Add(m.Root(), "first " + i)).ToArray();
            NMMapBranch g = Add(k[0], "grandchild"), g2 = Add(g, "deepest");
            using (View v = new View(m))
            {
                RectangleF r = F(m.Root());
                // The first-level gap of 50 separates the root from both columns, siblings stand
                // at least 12 apart, and the grandchild stands 30 right of its parent.
                Assert.Equal(r.Right + 50, F(k[0]).X, 1);
                Assert.Equal(F(k[0]).X, F(k[1]).X, 1);
                Assert.Equal(r.X - 50, F(k[2]).Right, 1);
                Assert.True(F(k[3]).Y > F(k[2]).Y);
                Assert.Equal(F(k[0]).Right + 30, F(g).X, 1);
                Assert.True(F(k[1]).Y - F(k[0]).Bottom >= 12 - 0.01);
                // The span of the right column is centred on the root's middle, to the nearest
                // unit.
                Assert.Equal(r.Y + r.Height / 2, (F(k[0]).Y + F(k[1]).Bottom) / 2, 0);
                // Clockwise from the top: the left side runs bottom to top.
                doc.PublicSetOrderingMode((int)ORDER_GRAPHICS.ORDER_CLOCKWISE_FROMTOP);
                v.CenterRoot();
                Assert.True(F(k[3]).Y < F(k[2]).Y);
                // Hiding the deepest level, then collapsing, takes branches out of the picture.
                Point deep = v.At(g2);
                m.PublicSetBranchHideLevelCommitting(1, true);
                v.Click(deep);
                Assert.Empty(m.SelectedBranches());
                m.PublicSetBranchHideLevelCommitting(0, true);
                v.Click(v.At(g2));
                Assert.Same(g2, m.SelectedBranches().ObjectAtIndex(0));
            }
        }

        [Fact]
        public void ClicksSelectEditAndAddBranches()
        {
            NMMap m = NewMap();
            NMMapBranch a = Add(m.Root(), "alpha"), b = Add(m.Root(), "beta");
            using (View v = new View(m))
            {
                v.Click(v.At(a));
                Assert.Equal(new[] { a }, m.SelectedBranches().Cast<NMMapBranch>());
                // A point 300 units up and left of the root hits nothing, and clicking there
                // clears the selection.
                v.Click(v.At(new PointF(F(m.Root()).X - 300, F(m.Root()).Y - 300)));
                Assert.Empty(m.SelectedBranches());
                // Rubber band over the root and the branch right of it.
                RectangleF u = RectangleF.Union(F(a), F(m.Root()));
                // The band starts and ends 5 units beyond the union, so it fully covers both
                // frames.
                v.Drag(v.At(new PointF(u.X - 5, u.Y - 5)), v.At(new PointF(u.Right + 5, u.Bottom + 5)));
                Assert.Equal(2, (int)m.SelectedBranches().Count());
                // Typing over a selected branch edits its text; Escape would drop it, stopping keeps it.
                v.Click(v.At(b));
                // The typed character starts the edit and ReplaceSelection adds after it, giving
                // "Gamma"; a single Undo restores the whole edit.
                v.Type("G");
                Assert.True(v.IsEditing);
                v.EditingTextView.ReplaceSelection("amma");
                Assert.Same(b.EnclosedTextArea(), v.EditingText);
                v.StopEditing();
                Assert.Equal("Gamma", Text(b));
                v.Undo();
                Assert.Equal("beta", Text(b));
                // Add modes: a single child, then a branch at a point; both fall back to normal.
                v.ModeLifeTime = global::MineTro.GUI.NovaView.ViewModeLifetime.OneShot;
                v.Mode = global::MineTro.GUI.NovaView.ViewMode.AddChildView;
                v.Click(v.At(a));
                v.StopEditing();
                Assert.Equal(1, (int)a.CountOfChildren());
                Assert.Equal(global::MineTro.GUI.NovaView.ViewMode.NormalView, v.Mode);
                v.Mode = global::MineTro.GUI.NovaView.ViewMode.AddSiblingView;
                v.Click(v.At(a));
                v.StopEditing();
                // The root now holds a, b and the sibling added beside a.
                Assert.Equal(3, (int)m.Root().CountOfChildren());
                // Under assisted layout a branch added at a point stays there as its text grows.
                doc.PublicSetLayoutAssistanceMode((int)LayoutAssistanceMode.Assisted);
                // A point 200 units below the root's bottom, with both coordinates truncated to
                // whole units.
                PointF at = new PointF((int)F(m.Root()).X, (int)F(m.Root()).Bottom + 200);
                v.Mode = global::MineTro.GUI.NovaView.ViewMode.AddBranchAtPointView;
                v.Click(v.At(at));
                NMMapBranch far = (NMMapBranch)m.SelectedBranches().ObjectAtIndex(0);
                v.EditingTextView.ReplaceSelection("far away");
                v.StopEditing();
                v.Select(far.Parent().EnclosedTextArea());
                // Giving the new branch's parent default children forces another layout. After it,
                // the branch must still cover a point just below where it was placed.
                m.PublicCreateDefaultChildren();
                v.StopEditing();
                v.Click(v.At(at));
                Assert.True(F(far).Contains(at.X, at.Y + 2));
                doc.PublicSetLayoutAssistanceMode((int)LayoutAssistanceMode.Controlled);
                // A link line from a to b, by pressing on a and releasing over b.
                v.Mode = global::MineTro.GUI.NovaView.ViewMode.LinkView;
                v.Drag(v.At(a), v.At(b));
                Assert.Equal(1, (int)m.LinkLines().Count());
                Assert.Same(a, ((NMLinkLine)m.LinkLines().ObjectAtIndex(0)).Branch());
            }
        }

        [Fact]
        public void DraggingMovesSubtreeUndoably()
        {
            NMMap m = NewMap();
            // Free layout lets a drag set a branch's position directly.
            doc.PublicSetLayoutAssistanceMode((int)LayoutAssistanceMode.Free);
            NMMapBranch a = Add(m.Root(), "alpha"), c = Add(a, "child");
            using (View v = new View(m))
            {
                RectangleF fa = F(a), fc = F(c);
                Point p = v.At(a);
                // Moving a by (40,70) carries its child by the same amount. Undo puts the child
                // back exactly, and Redo applies the move again.
                v.Drag(p, new Point(p.X + 40, p.Y + 70));
                Assert.Equal(fa.X + 40, F(a).X, 1);
                Assert.Equal(fc.Y + 70, F(c).Y, 1);
                v.Undo();
                Assert.Equal(fc.Location, F(c).Location);
                v.Redo();
                Assert.Equal(fa.Y + 70, F(a).Y, 1);
            }
        }

        [Fact]
        public void AttachedGraphicsKeepTheirPlaceBesideAResizedBranch()
        {
            NMMap m = NewMap();
            NMMapBranch a = Add(m.Root(), "alpha");
            using (View v = new View(m))
            {
                a.EnclosedTextArea().TryToSelect();
                // Attaches a text graphic to the selected branch a, passing SizeF.Empty as its
                // size.
                NMHelper.AddAttachedGraphic(m, GRAPHIC_CLASS.G_TEXTGRAPHIC, SizeF.Empty);
                NMGraphic t = (NMGraphic)a.LinkedGraphics().ObjectAtIndex(0);
                // The gap from the branch's right edge to the graphic is measured before the text
                // grows and must survive the relayout within one unit.
                float gap = View.Frame(t).X - F(a).Right;
                a.EnclosedTextArea().SetText(new NSAttributedString().InitWithString("alpha grown much longer"));
                v.CenterRoot();
                Assert.Equal(gap, View.Frame(t).X - F(a).Right, 1);
                // A text graphic's box takes the height of its text wrapped within its width, as its editor wraps it.
                RectangleF line = View.Frame(t);
                ((NMTextArea)t).SetText(new NSAttributedString().InitWithString("Note: attached text graphic with several words"));
                v.CenterRoot();
                // The width stays at the one-line width while the height exceeds three lines, and
                // the editor opened on the graphic is at most 10 wider.
                Assert.Equal(line.Width, View.Frame(t).Width);
                Assert.True(View.Frame(t).Height > 3 * line.Height);
                m.RemoveAllSelectedGraphics();
                t.TryToSelect();
                v.StartEditing();
                Assert.True(v.EditingTextView.Width < line.Width + 10);
            }
        }

        [Fact]
        public void CopyPasteCarriesSubtreeAndLinks()
        {
            NMMap m = NewMap();
            NMMapBranch a = Add(m.Root(), "alpha"), c = Add(a, "child"), b = Add(m.Root(), "beta");
            // The link joins two branches of the subtree that gets copied, so pasting the subtree
            // adds a second link.
            m.PublicCreateLinkLineFromBranchToBranch(a, c);
            using (View v = new View(m))
            {
                v.Select(a.EnclosedTextArea());
                Assert.True(v.CanCopy());
                v.Copy();
                v.Select(b.EnclosedTextArea());
                Assert.True(v.CanPaste(global::MineTro.GUI.NovaView.PasteMode.NORMAL));
                v.Paste();
                NMMapBranch p = (NMMapBranch)b.ObjectInChildrenAtIndex(0);
                Assert.Equal("alpha", Text(p));
                Assert.Equal("child", Text((NMMapBranch)p.ObjectInChildrenAtIndex(0)));
                Assert.Equal(2, (int)m.LinkLines().Count());
                // The tab-indented line does not become a direct child of c, so c holds only "one"
                // and "three". One Undo removes everything the paste added.
                Clipboard.SetText("one\n\ttwo\nthree");
                v.Select(c.EnclosedTextArea());
                v.Paste(global::MineTro.GUI.NovaView.PasteMode.PLAIN_TEXT);
                Assert.Equal(new[] { "one", "three" }, c.Children().Cast<NMMapBranch>().Select(Text));
                v.Undo();
                Assert.Equal(0, (int)c.CountOfChildren());
            }
        }
    
        [Fact]
        public void PrintedPagesAndImageShowTheMap()
        {
            NMMap m = NewMap();
            Add(m.Root(), "alpha");
            m.Root().PublicChangeToBranchType(2);
            Color fill = m.Root().MainGraphic().InheritedFillColor();
            // Every seventh pixel is sampled in reading order: index i gives x = 7i mod width and
            // y = 7i div width, so for a width of 850, i=200 lands at (550,1). Finding the root's
            // inherited fill colour counts as the map being shown.
            System.Func<Bitmap, bool> shows = bmp => Enumerable.Range(0, bmp.Width * bmp.Height / 7).Any(i => bmp.GetPixel(i * 7 % bmp.Width, i * 7 / bmp.Width).ToArgb() == fill.ToArgb());
            Assert.True(shows(Map2Image.ToBitmap(m)));
            using (var d = new global::MineTro.GUI.Printing.NMPrintDialog(doc))
            {
                System.Type t = d.GetType();
                BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
                // Paginate and Render are non-public and reached by reflection. At the default
                // scale the map fits one page, which is rendered as page 0 into a 650×900 area.
                Assert.Equal(1, (int)t.GetMethod("Paginate", f).Invoke(d, null));
                var page = new Bitmap(850, 1100);
                using (Graphics g = Graphics.FromImage(page)) t.GetMethod("Render", f).Invoke(d, new object[] { g, new Rectangle(100, 100, 650, 900), 0 });
                Assert.True(shows(page));
                // Raising the scale to 800 makes the map need more than one page.
                m.SetScaleAmount(800);
                Assert.True((int)t.GetMethod("Paginate", f).Invoke(d, null) > 1);
            }
        }

        [Fact]
        public void OutlineNodesMoveBranches()
        {
            NMMap m = NewMap();
            NMMapBranch a = Add(m.Root(), "alpha"), b = Add(m.Root(), "beta"), c = Add(a, "child");
            using (var o = new OutlineView())
            {
                o.Document = doc;
                // Setting Document builds one node per branch, with node 0 for the root.
                var root = (OutlineNode)o.Nodes[0];
                var na = (OutlineNode)root.ChildNodes[0];
                var nc = (OutlineNode)na.ChildNodes[0];
                // Reparenting a node moves the branch itself, and setting SiblingIndex to 0 moves
                // b before a. The two undo steps revert both moves, and the nodes follow each
                // time.
                nc.Parent = (OutlineNode)root.ChildNodes[1];
                Assert.Same(b, c.Parent());
                Assert.Same(root.ChildNodes[1], nc.Parent);
                ((OutlineNode)root.ChildNodes[1]).SiblingIndex = 0;
                Assert.Equal(new[] { b, a }, m.Root().Children().Cast<NMMapBranch>());
                Assert.Same(b, ((OutlineNode)root.ChildNodes[0]).Branch);
                doc.UndoManager().Undo();
                doc.UndoManager().Undo();
                Assert.Same(a, c.Parent());
                Assert.Same(nc, na.ChildNodes[0]);
                Add(b, "new");
                // After the undos, b is again the root's second child, and a branch added to it
                // shows up as a node.
                Assert.Equal("new", ((OutlineNode)root.ChildNodes[1]).ChildNodes[0].Value);
            }
        }

        [Fact]
        public void NoteAndScreenplayTextKeepStyles()
        {
            var a = new NSMutableAttributedString();
            var bold = new NSMutableDictionary();
            // Font and colour attributes go only on the "bold" run.
            bold.SetObjectForKey(global::GNUstep.AppKit.NSFont.cls_FontWithNameSize("DejaVu Sans-Bold", 14), new NSString("NSFont"));
            bold.SetObjectForKey((global::GNUstep.AppKit.NSColor)Color.Red, new NSString("NSColor"));
            a.AppendAttributedString(new NSAttributedString().InitWithString("plain "));
            a.AppendAttributedString(new NSAttributedString().InitWithStringAttributes("bold", bold));
            var doc = global::MineTro.GUI.Text.NSStringDocument.GetDocument(a);
            Assert.Equal("plain bold", doc.ToString());
            var back = global::MineTro.GUI.Text.NSStringDocument.GetAttributedString(doc);
            NSRange r = new NSRange();
            // Index 7 falls in "bold", which begins at 6 after "plain ", so the effective range
            // starts there with both attributes kept.
            NSDictionary at = back.AttributesAtIndexEffectiveRange(7, ref r);
            Assert.Equal(6u, r.location);
            Assert.Equal("DejaVu Sans-Bold", (string)((global::GNUstep.AppKit.NSFont)at.ObjectForKey(new NSString("NSFont"))).FontName());
            Assert.Equal(Color.Red.ToArgb(), ((Color)(global::GNUstep.AppKit.NSColor)at.ObjectForKey(new NSString("NSColor"))).ToArgb());
            doc.SetLineStyle(0, doc.Length, global::ZendeRel.Text.LineStyleFlag.ParagraphStyle, global::ZendeRel.Text.TextAlignment.Center);
            string xml = global::MineTro.GUI.ScreenWriter.SWUtility.ToXmlString(doc);
            // Serialising, parsing and serialising again must give the same XML, and the centred
            // paragraph style must appear in it.
            Assert.Equal(xml, global::MineTro.GUI.ScreenWriter.SWUtility.ToXmlString(global::MineTro.GUI.ScreenWriter.SWUtility.FromXmlString(xml)));
            Assert.Contains("Center", xml);
        }

        [Fact]
        public void InPlaceEditorGrowsWithItsFontAndPictureAndBothReachMapFileAndNextEdit()
        {
            NMMap m = NewMap();
            NMMapBranch a = Add(m.Root(), "alpha");
            using (View v = new View(m))
            {
                v.Click(v.At(a));
                v.StartEditing();
                Size before = v.EditingTextView.Size;
                v.EditingTextView.EmSize = 40;
                Assert.True(v.EditingTextView.Width > 2 * before.Width && v.EditingTextView.Height > 2 * before.Height);
                v.EditingTextView.TextAlignment = global::ZendeRel.Text.TextAlignment.Right;
                // A 30×90 picture inserted at offset 2 stands among the characters, which makes
                // the editor taller than 90.
                v.EditingTextView.Select(2, 0);
                var picture = new Bitmap(30, 90);
                using (Graphics g = Graphics.FromImage(picture)) g.Clear(Color.Orange);
                v.EditingTextView.ReplaceSelection(new global::ZendeRel.Text.ImageGraphic(picture));
                Assert.True(v.EditingTextView.Height > 90);
                v.StopEditing();
                // MapLayout.FormatOf is non-public; right-aligned text must map to
                // StringAlignment.Far when the map draws it.
                var format = typeof(global::MineTro.GUI.NovaView).Assembly.GetType("MineTro.GUI.MapLayout").GetMethod("FormatOf", BindingFlags.Static | BindingFlags.NonPublic);
                using (var f = (StringFormat)format.Invoke(null, new object[] { a.EnclosedTextArea() })) Assert.Equal(StringAlignment.Far, f.Alignment);
                // The saved and reopened map replaces the document, and editing its first branch
                // again shows that the alignment and the single picture were kept.
                v.Document = Reopened();
                ((NMMapBranch)v.Document.Root().ObjectInChildrenAtIndex(0)).EnclosedTextArea().TryToSelect();
                v.StartEditing();
                Assert.Equal(global::ZendeRel.Text.TextAlignment.Right, v.EditingTextView.TextAlignment);
                Assert.Equal(1, v.EditingTextView.Document.Graphics.Count);
                v.StopEditing();
            }
            // The picture stands in its place among the words: ink left and right of it, in the rows it covers.
            var orange = ReopenedInk(c => c.ToArgb() == Color.Orange.ToArgb());
            // Orange pixels mark the picture; dark pixels within its rows must appear on both
            // sides of it.
            var words = ReopenedInk(c => c.R < 150 && c.G < 150 && c.B < 150).Where(p => p.Y >= orange.Min(o => o.Y) && p.Y <= orange.Max(o => o.Y)).ToList();
            Assert.Contains(words, p => p.X < orange.Min(o => o.X));
            Assert.Contains(words, p => p.X > orange.Max(o => o.X));
        }
        /// <summary>The document saved and opened again: its first map.</summary>
        static NMMap Reopened()
        {
            // Saves doc to a temporary file, loads it as a new document and deletes the file; the
            // returned map belongs to that new document, not to doc.
            string file = System.IO.Path.GetTempFileName();
            Assert.Equal(NMFileIOSaveCode.SAVE_SUCCESSFUL, doc.SaveToFile(file));
            NMFileIOLoadCode code;
            NMMap m = (NMMap)NMMapsDoc.LoadFromFile(file, out code).ObjectInMapsAtIndex(0);
            System.IO.File.Delete(file);
            return m;
        }

        /// <summary>The map saved, opened again and drawn: the points in its first branch's text whose colour passes.</summary>
        static System.Collections.Generic.List<Point> ReopenedInk(System.Func<Color, bool> pass)
        {
            NMMap m = Reopened();
            Bitmap shown = Map2Image.ToBitmap(m);
            NMMapBranch b = (NMMapBranch)m.Root().ObjectInChildrenAtIndex(0);
            // The drawing starts 10 pixels before the branches.
            RectangleF u = RectangleF.Union(F(m.Root()), F(b)), t = View.Frame(b.EnclosedTextArea());
            // Shifts the text frame into bitmap coordinates by subtracting the union's origin and
            // adding the 10-pixel margin. The scan covers one extra column on the left, two on the
            // right and one extra row; for example, t.X=10.7 and width 40.2 scan columns 9 through
            // 51.
            t.Offset(10 - u.X, 10 - u.Y);
            return Enumerable.Range((int)t.X - 1, (int)t.Width + 3).SelectMany(x => Enumerable.Range((int)t.Y, (int)t.Height + 1).Select(y => new Point(x, y)))
                .Where(p => pass(shown.GetPixel(p.X, p.Y))).ToList();
        }

        [Fact]
        public void MapDrawsEachRunOfABranchTextInItsOwnStyle()
        {
            NMMap m = NewMap();
            NMMapBranch a = Add(m.Root(), "alpha");
            using (View v = new View(m))
            {
                v.Click(v.At(a));
                v.StartEditing();
                var e = v.EditingTextView;
                e.ReplaceSelection("one two three");
                // Underline on "one", bold red on "two" and strikeout on "three", with offsets
                // counted within "one two three".
                e.Select(0, 3); e.Underline = 1;
                e.Select(4, 3); e.Bold = true; e.TextColor = Color.Red;
                e.Select(8, 5); e.Strikeout = 1;
                v.StopEditing();
            }
            var red = ReopenedInk(c => c.R > 200 && c.G < 80 && c.B < 80);
            Assert.NotEmpty(red);
            // Dark strokes 10 pixels long: the underline under "one" only, lower than the strikeout through "three" only.
            var ink = ReopenedInk(c => c.R < 150 && c.G < 150 && c.B < 150);
            // A line point is a dark pixel whose next nine pixels to the right are also dark,
            // meaning a horizontal stroke at least ten pixels long.
            var lines = ink.Where(p => Enumerable.Range(1, 9).All(i => ink.Contains(new Point(p.X + i, p.Y)))).ToList();
            // No stroke reaches into the red word's columns, and the strokes left of it lie lower
            // than those right of it, since the underline sits below the strikeout.
            Assert.True(lines.All(p => p.X + 9 < red.Min(r => r.X) || p.X > red.Max(r => r.X)));
            Assert.True(lines.Where(p => p.X < red.Min(r => r.X)).Min(p => p.Y) > lines.Where(p => p.X > red.Max(r => r.X)).Max(p => p.Y));
        }
}
}
