/*
 * Checks the ZendeRel utility types against plain models or fixed examples: the ordered set
 * against a SortedSet over a seeded random run, selection ranges, grouped undo and redo, settings
 * read back from their file, the recent-file list and convex geometry. The collection attribute
 * places the class in a named xUnit collection, whose tests do not run in parallel with each
 * other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZendeRel;
using ZendeRel.Controls;
using ZendeRel.Utils;
using Xunit;

namespace Tests.ZendeRel
{
    [Collection("ZendeRel UI")]
    public class UtilsTests
    {
        [Fact]
        public void OrderedSetKeepsOrderAndFindsFloorAndCeiling()
        {
            var set = new OrderedSet<int>();
            var model = new SortedSet<int>();
            // A fixed seed makes the run of adds and removes the same each time.
            var rnd = new Random(7);
            for (int i = 0; i < 400; i++)
            {
                int v = rnd.Next(100);
                // About a third of steps remove, and both collections must agree on whether the
                // value was there.
                if (rnd.Next(3) == 0) { Assert.Equal(model.Remove(v), set.Remove(v)); }
                else { set.Add(v); model.Add(v); }
                // Every 40th step also removes the middle element by index, checking indexed
                // removal against the model.
                if (i % 40 == 0 && set.Count > 0) { model.Remove(set[set.Count / 2]); set.RemoveAt(set.Count / 2); }
            }
            Assert.Equal(model.ToArray(), set.ToArray());
            Assert.Equal(model.Reverse().ToArray(), set.ReversedEnumerable.ToArray());
            int k = set[3];
            Assert.Equal(3, set.IndexOf(k));
            // For a value in the set, floor and ceiling are its own index.
            Assert.Equal(3, set.FloorIndex(k));
            Assert.Equal(3, set.CeilingIndex(k));
            // Values are distinct integers, so the smallest one at least k+1 is the next element,
            // at index 4.
            Assert.Equal(4, set.CeilingIndex(k + 1));
            Assert.Equal(-1, set.FloorIndex(-5));
            // Floor below every element gives -1, and ceiling above every element gives Count.
            Assert.Equal(set.Count, set.CeilingIndex(500));
            Assert.Equal(new[] { set[3], set[4] }, set.GetEnumerableAt(3).Take(2));
        }

        [Fact]
        public void OrderedSetAddReplacesEqualElement()
        {
            // The comparer looks at keys only, so two pairs with key 1 count as the same element.
            var set = new OrderedSet<KeyValuePair<int, string>>((a, b) => a.Key - b.Key);
            set.Add(new KeyValuePair<int, string>(1, "a"));
            set.Add(new KeyValuePair<int, string>(1, "b"));
            Assert.Single(set);
            // The second Add replaces the first, leaving value "b".
            Assert.Equal("b", set[0].Value);
        }

        [Fact]
        public void DeselectingARangeSelectsNothingNew()
        {
            var m = new ListSelectionModel { SelectionMode = ListSelectionMode.Multiple };
            m.Anchor = 5; m.Lead = 8;
            // A new anchor starts a range of its own; after 5..8 and then 3..7 the selection holds
            // 4 and 8 but not 2.
            m.Anchor = 3; m.Lead = 6; m.Lead = 7;
            Assert.False(m.IsSelected(2));
            Assert.True(m.IsSelected(8));
            Assert.True(m.IsSelected(4));
            // A range that grows over a stored one takes it in, so the stored ranges never overlap.
            m.Anchor = 20; m.Lead = 21;
            m.Anchor = 15; m.Lead = 25;
            // 15..25 covers the stored 20..21, and a new anchor at 30 leaves 23 selected.
            m.Anchor = 30;
            Assert.True(m.IsSelected(23));
        }

        /// <summary>
        /// The value the undo actions restore; Set records an undo that sets the old value back
        /// through Set again, so undo and redo both go through this method.
        /// </summary>
        int x;
        void Set(UndoManager um, int v)
        {
            int old = x;
            x = v;
            um.Add("x", () => Set(um, old));
        }

        [Fact]
        public void UndoManagerUndoesGroupsAndRedoes()
        {
            var um = new UndoManager();
            um.BeginGroup("g");
            Set(um, 1);
            // The nested group joins g, as the undo list shows only h and g.
            um.BeginGroup();
            Set(um, 2);
            um.EndGroup();
            um.EndGroup();
            um.BeginGroup("h");
            Set(um, 3);
            um.EndGroup();
            Assert.Equal(new[] { "h", "g" }, um.Undos.Select(g => g.Name));
            Assert.True(um.Undo());
            Assert.Equal(2, x);
            Assert.True(um.Undo());
            // Undoing h returns x from 3 to 2, undoing g returns it to 0, and redoing g brings
            // back 2.
            Assert.Equal(0, x);
            Assert.True(um.Redo());
            Assert.Equal(2, x);
            um.BeginGroup("f");
            // An undo action returning false makes Undo report failure; group f stays on top and
            // nothing goes onto the redo list.
            um.Add("t", () => false);
            um.EndGroup();
            Assert.False(um.Undo());
            Assert.Equal("f", um.Undos[0].Name);
            Assert.Empty(um.Redos);
        }

        [Fact]
        public void ColorSettingsAreSavedAndReadBack()
        {
            var s = ControlUserSettings.Instance;
            s.ColorScheme = DevComponents.DotNetBar.eOffice2007ColorScheme.Black;
            s.ModifyColor = Color.FromArgb(255, 10, 20, 30);
            s.CustomColors = new[] { Color.Red, Color.Blue };
            ControlUserSettings read;
            // Setting the properties is enough for the file to hold them, as nothing else writes
            // it before the load.
            Assert.True(SettingsWriter.TryLoad("ControlUserSettings.xml", out read));
            Assert.Equal(DevComponents.DotNetBar.eOffice2007ColorScheme.Black, read.ColorScheme);
            // Colors are compared by ARGB, because Color equality also compares how the color was
            // named.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), read.ModifyColor.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), read.CustomColors[1].ToArgb());
        }

        [Fact]
        public void RecentFilesKeepNewestFirst()
        {
            // A random type keeps stored lists from other runs apart from this one.
            string type = ".zt" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var r = new RecentFiles(type, 2);
            foreach (string f in new[] { "a", "b", "c", "d", "b" })
                r.Add(f);
            // A new list read back for the same type puts the re-added "b" first, once, with the
            // rest newest first.
            Assert.Equal(new[] { "b", "d", "c", "a" }, new RecentFiles(type, 2).ToArray());
        }

        [Fact]
        public void GeometryOutlineIsTheConvexHull()
        {
            // The corners of a 10 by 10 square with one inner point at (5,3).
            var pts = new[] { new PointF(0, 0), new PointF(10, 0), new PointF(5, 3), new PointF(10, 10), new PointF(0, 10) };
            List<PointF> hull = Geometry.GetOutline(pts);
            // The hull keeps the four corners and drops the inner point, which it still contains.
            Assert.Equal(4, hull.Count);
            Assert.DoesNotContain(new PointF(5, 3), hull);
            Assert.True(Geometry.DoesConvexPolygonContains(hull, new PointF(5, 3)));
            // Open outlines are bounded by their closing edge too.
            Assert.False(Geometry.DoesConvexPolygonContains(hull, new PointF(-5, 5)));
            // The second triangle lies wholly left of x = 0, so the two do not intersect.
            Assert.False(Geometry.DoesConvexPolygonsIntersect(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(0, 10) }, new[] { new PointF(-3, 2), new PointF(-1, 2), new PointF(-2, 8) }));
        }
    }
}
