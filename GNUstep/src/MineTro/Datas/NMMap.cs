/*
 * Holds one map of a document: the branch tree under root, the link lines, the selection and the
 * map's own settings. Editing methods run inside Group, hand the lambda that reverses each change
 * to Undoable, and name a notification through Post, while selection changes stay outside
 * Undoable. New branches go Create, AddBranch, Attach and then optionally the automatic layout of
 * Place, Height, Block and MoveTo; deletions go RemoveBranch and Detach and take the touching link
 * lines along. Settings read through Derived fall back to the document when the map holds no value
 * of its own, and Tri and Option also tell whether it holds one. Hit testing looks at attached
 * graphics, then branch shapes, then link lines.
 */
namespace MineTro.Datas
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using GNUstep.AppKit;
	using GNUstep.Foundation;
	using MineTro.Datas.XmlPasteboard;
	using MineTro.Utils.Drawing;

	/// <summary>
	/// One map of a document: a tree of branches under a root, link lines between branches, the
	/// selection, and the map's settings. A setting the map does not hold follows the document
	/// (the getters without "Derived" then answer the value that means "use document").
	/// </summary>
	public class NMMap : NMObject
	{
		/// <summary>
		/// The owning document. Derived settings and DefaultColorOf fall back to it, so it must be
		/// set before any of them is read; InitWithDocument sets it first.
		/// </summary>
		internal NMMapsDoc doc;
		/// <summary>
		/// Top of the branch tree. Attach with a null parent replaces it, and Holds, Branches and
		/// the colour rainbow all start from it.
		/// </summary>
		internal NMMapBranch root;
		/// <summary>
		/// Link lines in order, from first to last. Hit testing walks the list from its end, and
		/// Reorder moves entries within it.
		/// </summary>
		internal readonly List<NMLinkLine> links = new List<NMLinkLine>();
		/// <summary>
		/// Selected graphics in the order they were chosen. Select and SelectOnly keep it free of
		/// duplicates, and its changes are never handed to Undoable.
		/// </summary>
		internal readonly List<NMGraphic> selection = new List<NMGraphic>();

		internal override NMMapsDoc Doc { get { return doc; } }

		/// <summary>An empty map of the document, holding a root branch of its default type.</summary>
		public NMMap InitWithDocument(NMMapsDoc document)
		{
			doc = document;
			// The root takes the document's default graphic class and an empty name. The null
			// parent is what makes it the root.
			Attach(NMMapBranch.Make(document.GraphicClassIdentifier(), ""), null, 0);
			return this;
		}

		public NMMapsDoc Document() { return doc; }
		public NMMapBranch Root() { return root; }

		/// <summary>Puts branch b (with its subtree) under parent at index, or makes it the root.</summary>
		internal void Attach(NMMapBranch b, NMMapBranch parent, int index)
		{
			// Insert throws when index is beyond the child count, while an index equal to the
			// count appends. A null parent replaces root without touching the old tree.
			if (parent == null) root = b; else parent.children.Insert(index, b);
			b.parent = parent;
			// Every branch of the subtree gets this map, so a subtree taken from elsewhere follows
			// this map. Doc of its graphics then reaches the document through branch.map.
			foreach (NMMapBranch d in b.Subtree()) d.map = this;
		}

		internal void Detach(NMMapBranch b)
		{
			// Deselects every graphic of the subtree first and posts nothing; RemoveBranch posts
			// instead. b must have a parent, because the root has no children list to leave.
			foreach (NMMapBranch d in b.Subtree()) foreach (NMGraphic g in d.Graphics()) selection.Remove(g);
			b.parent.children.Remove(b);
		}

		IEnumerable<NMMapBranch> Branches() { return root.Subtree(); }

		// Selection (view state: not undoable).
		/// <summary>Whether g is on this map now (not deleted).</summary>
		internal bool Holds(NMGraphic g)
		{
			if (g is NMLinkLine) return links.Contains(g);
			// Walks up the parent links to the top of the graphic's tree. A graphic without a
			// branch ends at null and answers false.
			NMMapBranch b = g.branch;
			while (b != null && b.parent != null) b = b.parent;
			// The graphic counts only when its chain reaches this map's root and its branch still
			// lists it among its graphics.
			return b == root && g.branch.Graphics().Contains(g);
		}

		internal void Select(NMGraphic g)
		{
			// Selecting a graphic twice changes nothing and posts nothing.
			if (selection.Contains(g)) return;
			selection.Add(g);
			Post("SelectedGraphicsChanged");
		}

		internal void Deselect(NMGraphic g)
		{
			// Posts only when g was actually in the selection.
			if (g != null && selection.Remove(g)) Post("SelectedGraphicsChanged");
		}

		void SelectOnly(IEnumerable<NMGraphic> gs)
		{
			// gs may be built from the selection itself: read it before clearing.
			List<NMGraphic> l = gs.Distinct().ToList();
			selection.Clear();
			selection.AddRange(l);
			// Posts even when the new selection equals the old one.
			Post("SelectedGraphicsChanged");
		}

		public NSArray SelectedGraphics() { return Array(selection); }

		/// <summary>Branches whose own shape, text or image is selected.</summary>
		internal List<NMMapBranch> Selected()
		{
			// Only a branch's main, text and image graphics count, so attached graphics and link
			// lines select no branch. Distinct keeps one entry per branch, in order of first
			// selection, for example when both its text and its main shape are selected.
			return selection.Where(g => g.branch != null && (g == g.branch.main || g == g.branch.text || g == g.branch.image))
				.Select(g => g.branch).Distinct().ToList();
		}

		public NSArray SelectedBranches() { return Array(Selected()); }
		public void RemoveAllSelectedGraphics() { SelectOnly(new NMGraphic[0]); }
		public void PublicClearSelectedGraphics() { RemoveAllSelectedGraphics(); }
		/// <summary>
		/// Keeps the current selection and adds the text graphic of every branch in the subtrees of
		/// the selected branches, the selected branches included. SelectOnly drops the duplicates.
		/// </summary>
		public void PublicSelectDescendants() { SelectOnly(selection.Concat(Selected().SelectMany(b => b.Subtree()).Select(b => b.text))); }
		/// <summary>
		/// Adds the text of every child of each selected branch's parent, the branch itself
		/// included. A selected root has no parent and adds nothing.
		/// </summary>
		public void PublicSelectSiblings() { SelectOnly(selection.Concat(Selected().Where(b => b.parent != null).SelectMany(b => b.parent.children).Select(b => b.text))); }

		// Creating and deleting branches.
		public void PublicCreateDefaultChildren() { PublicCreateChildrenOfTypeCustomBranchName(doc.GraphicClassIdentifier(), null); }
		public void PublicCreateDefaultSiblings() { PublicCreateSiblingsOfTypeCustomBranchName(doc.GraphicClassIdentifier(), null); }

		/// <summary>Adds a child to each selected branch; with nothing selected, to the root.</summary>
		public void PublicCreateChildrenOfTypeCustomBranchName(int type, NSString name)
		{
			// Each place pairs a parent with an insert index, and children.Count appends at the
			// end. When graphics are selected but none of them selects a branch, Selected is empty
			// and no child is made.
			Create((selection.Count == 0 ? new List<NMMapBranch> { root } : Selected()).Select(b => Tuple.Create(b, b.children.Count)), type, name, null);
		}

		/// <summary>Adds a sibling after each selected branch; the root gets a child instead.</summary>
		public void PublicCreateSiblingsOfTypeCustomBranchName(int type, NSString name)
		{
			// A branch with a parent gets its sibling right after it, so the branch at index 2
			// gives index 3. With nothing selected, no sibling is made.
			Create(Selected().Select(b => b.parent == null ? Tuple.Create(b, b.children.Count) : Tuple.Create(b.parent, b.parent.children.IndexOf(b) + 1)), type, name, null);
		}

		/// <summary>Adds a child at location (map coordinates) to the selected branch, or to the root.</summary>
		public void PublicCreateChildrenOfTypeCustomBranchNameAtLocation(int type, NSString name, Point location)
		{
			// Only the first selected branch gets the child. The root stands in when no branch is
			// selected.
			NMMapBranch p = Selected().FirstOrDefault() ?? root;
			Create(new[] { Tuple.Create(p, p.children.Count) }, type, name, location);
		}

		void Create(IEnumerable<Tuple<NMMapBranch, int>> places, int type, NSString name, Point? location)
		{
			// made is kept outside the group, so the new branches can be selected after the group
			// ends.
			var made = new List<NMMapBranch>();
			Group("Add Branch", () => {
				// ToList works out every place, and so every insert index, before the first branch
				// is added.
				foreach (var pl in places.ToList()) {
					NMMapBranch b = NMMapBranch.Make(type, name);
					RectangleF f = pl.Item1.main.Frame;
					// Without a location, the branch goes right of the parent by the first-level
					// spacing, and below its bottom by the inter-child spacing plus 40 for each
					// existing child. A parent frame ending at x 100 and y 50 with 2 children and
					// spacings 30 and 10 gives (130, 140).
					PointF at = location ?? new PointF(f.Right + DerivedFirstLevelSpacing(), f.Bottom + DerivedInterChildSpacing() + 40 * pl.Item1.children.Count);
					// The main shape and the text take the same frame, keeping the size the new
					// main graphic already has.
					b.main.Frame = b.text.Frame = new RectangleF(at, b.main.Frame.Size);
					// Added at a point: the assisted layout leaves it there.
					if (location != null) b.Set("Placed", true, null, false);
					// AddBranch hands Undoable the removal, so undoing the group takes the new
					// branches out again.
					AddBranch(b, pl.Item1, pl.Item2);
					made.Add(b);
				}
				// Layout runs only for branches added without a point, and not in Free mode. It
				// gets the new branches with subtreeOnly false, so their parents' children are all
				// arranged again.
				if (location == null && DerivedLayoutAssistanceMode() != (int)MineTro.Datas.LayoutAssistanceMode.Free)
					PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(Array(made), false);
			});
			// Selection is set outside the group and is not undone. The new branches' text
			// graphics replace the whole old selection.
			if (made.Count > 0) SelectOnly(made.Select(b => b.text));
		}

		internal void AddBranch(NMMapBranch b, NMMapBranch parent, int index)
		{
			Attach(b, parent, index);
			// The inverse removes the branch, and RemoveBranch in turn hands Undoable a re-add, so
			// undo and redo alternate.
			Undoable(() => RemoveBranch(b));
			Post("GraphicNeedsRedraw");
		}

		/// <summary>Takes a branch out of the tree with the link lines that touch its subtree.</summary>
		internal void RemoveBranch(NMMapBranch b)
		{
			// The subtree is collected before detaching, so links with either end anywhere in it
			// are found.
			var sub = new HashSet<NMMapBranch>(b.Subtree());
			// Walks from the end, so removing a link does not shift the indexes still to be
			// checked.
			for (int i = links.Count - 1; i >= 0; i--)
				if (sub.Contains(links[i].branch) || sub.Contains(links[i].end)) RemoveLink(i);
			NMMapBranch parent = b.parent;
			// Parent and index are read before Detach, so the inverse puts the branch back at the
			// same place.
			int index = parent.children.IndexOf(b);
			Detach(b);
			Undoable(() => AddBranch(b, parent, index));
			Post("GraphicNeedsRedraw");
			Post("SelectedGraphicsChanged");
		}

		/// <summary>Deletes the selected branches except the root, each with its subtree.</summary>
		public void PublicDeleteSelectedBranches()
		{
			var sel = Selected();
			Group("Delete", () => {
				// The root is never deleted, and a branch whose parent is also selected goes with
				// that parent. ToList fixes the list before the first removal changes the tree.
				foreach (NMMapBranch b in sel.Where(b => b.parent != null && !sel.Contains(b.parent)).ToList())
					RemoveBranch(b);
			});
		}

		/// <summary>Deletes the selection: branches through their own graphics, attached graphics,
		/// enclosed images and link lines.</summary>
		public void PublicDeleteSelectedGraphics()
		{
			// The selection is copied first, because deleting branches deselects their graphics.
			var sel = selection.ToList();
			Group("Delete", () => {
				// Branches go first. The live set, taken afterwards, tells which of the remaining
				// graphics still belong to a branch on the map.
				PublicDeleteSelectedBranches();
				var live = new HashSet<NMMapBranch>(Branches());
				foreach (NMGraphic g in sel) {
					// A link may already be gone with a deleted branch, hence the Contains check.
					if (g is NMLinkLine) { if (links.Contains(g)) RemoveLink(links.IndexOf((NMLinkLine)g)); }
					else if (live.Contains(g.branch)) {
						// An attached graphic is removed from its branch's linked list, and an
						// enclosed image is cleared with a null filename. Main and text graphics
						// of live branches are left as they are.
						if (g.branch.linked.Contains(g)) g.branch.RemoveObjectFromLinkedGraphicsAtIndex((uint)g.branch.linked.IndexOf(g));
						else if (g == g.branch.image) g.branch.PublicSetEnclosedImageFromFilename(null);
					}
				}
			});
		}

		// Z-order of the selected attached graphics and link lines within their lists.
		public void PublicMoveSelectedGraphicsToFront() { Reorder((list, i) => list.Count - 1); }
		public void PublicMoveSelectedGraphicsForward() { Reorder((list, i) => Math.Min(list.Count - 1, i + 1)); }
		public void PublicMoveSelectedGraphicsBack() { Reorder((list, i) => Math.Max(0, i - 1)); }
		public void PublicMoveSelectedGraphicsToBack() { Reorder((list, i) => 0); }

		/// <summary>
		/// target maps a list and the graphic's current index to its new index: forward from index
		/// 1 in a list of 4 gives 2, and from index 3 it stays at 3. Graphics move one by one in
		/// selection order, so each move sees the list as the earlier moves left it.
		/// </summary>
		void Reorder(Func<System.Collections.IList, int, int> target)
		{
			Group("Arrange", () => {
				foreach (NMGraphic g in selection)
					if (g is NMLinkLine) Move(links, (NMLinkLine)g, target(links, links.IndexOf((NMLinkLine)g)));
					else if (g.branch != null && g.branch.linked.Contains(g)) Move(g.branch.linked, g, target(g.branch.linked, g.branch.linked.IndexOf(g)));
			});
		}

		void Move<T>(List<T> list, T item, int to)
		{
			int from = list.IndexOf(item);
			// When the target is the current place, nothing changes, and no undo step or redraw is
			// made.
			if (from == to) return;
			list.RemoveAt(from);
			list.Insert(to, item);
			// The inverse moves the item back to its former index. The list has the same count
			// then, so that index is valid.
			Undoable(() => Move(list, item, from));
			Post("GraphicNeedsRedraw");
		}

		/// <summary>The topmost graphic shown at the point, leaving out those of branch ignore:
		/// attached graphics, then branches (deepest first), then link lines near the point. A
		/// branch answers with the graphic that selects it.</summary>
		public NMGraphic GraphicUnderPointIgnoringBranch(PointF point, NMMapBranch ignore)
		{
			// Reversing the order of MapLayout.Shown tests its last branches first. Leaving out
			// ignore keeps one branch from being found under the point.
			var shown = MineTro.GUI.MapLayout.Shown(this).Where(b => b != ignore).Reverse().ToList();
			if (ShowingAttachedGraphics())
				foreach (NMMapBranch b in shown)
					foreach (NMGraphic g in Enumerable.Reverse(b.linked))
						if (g.Frame.Contains(point)) return g;
			foreach (NMMapBranch b in shown)
				if (b.main.Frame.Contains(point)) return MineTro.GUI.MapLayout.Handle(b);
			if (ShowingLinks())
				foreach (NMLinkLine l in Enumerable.Reverse(links))
				{
					PointF[] e = MineTro.GUI.MapPainter.LinkEnds(l);
					// Both ends must be shown, and the point must lie within half the stroke width
					// plus 3 of the segment; a width of 2 gives a reach of 4.
					if (shown.Contains(l.branch) && shown.Contains(l.end) && Distance(point, e[0], e[1]) <= l.StrokeWidth() / 2 + 3) return l;
				}
			return null;
		}

		/// <summary>
		/// Distance from p to the segment from a to b. t is p's projection on the line, clamped to
		/// 0..1, so beyond an end it measures to that end, and a zero-length segment measures to a.
		/// For example, a (0,0), b (10,0) and p (15,4) give t 1 and a distance of √41, about 6.4.
		/// </summary>
		static float Distance(PointF p, PointF a, PointF b)
		{
			float dx = b.X - a.X, dy = b.Y - a.Y, l = dx * dx + dy * dy;
			float t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l));
			float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
			return (float)Math.Sqrt(x * x + y * y);
		}

		/// <summary>Places the children of the moved branches' parents (or of the moved branches
		/// themselves) as a tidy tree: each parent stays, its children stand on their side of it,
		/// stacked by the map's spacings and centred on it.</summary>
		public void PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(NSArray moved, bool subtreeOnly)
		{
			// With subtreeOnly false, each moved branch stands for its parent, so its siblings are
			// arranged too; the root stands for itself. Distinct arranges a shared parent only
			// once.
			var tops = Items<NMMapBranch>(moved).Select(b => subtreeOnly || b.parent == null ? b : b.parent).Distinct().ToList();
			Group("Arrange", () => { foreach (NMMapBranch b in tops) Place(b); });
			Post("GraphicNeedsRedraw");
		}

		/// <summary>
		/// Height of a stack of children: their heights plus one spacing between each pair. Heights
		/// 20, 30 and 40 with spacing 10 give 110.
		/// </summary>
		float Block(List<NMMapBranch> kids) { return kids.Sum(c => Height(c)) + DerivedInterChildSpacing() * (kids.Count - 1); }

		/// <summary>
		/// A branch takes the larger of its own shape's height and its visible children's stack, so
		/// hidden children take no room.
		/// </summary>
		float Height(NMMapBranch b) { return Math.Max(b.main.Frame.Height, b.ChildrenHidden() || b.children.Count == 0 ? 0 : Block(b.children)); }

		void Place(NMMapBranch b)
		{
			// Stops at leaves and at branches whose children are hidden, which also ends the
			// recursion.
			if (b.ChildrenHidden() || b.children.Count == 0) return;
			RectangleF f = b.main.Frame;
			// Children of the root stand off by the first-level spacing, and deeper ones by the
			// repel distance.
			float gap = b.parent == null ? DerivedFirstLevelSpacing() : DerivedRepelDistance();
			// Children left of the parent's centre stay on its left, each side stacked in the order it shows.
			foreach (var side in b.children.GroupBy(c => c.main.Frame.X + c.main.Frame.Width / 2 < f.X + f.Width / 2)) {
				// Within a side, the present top-to-bottom order is kept. The stack is centred on
				// the parent's middle: a parent at top 100 with height 20 and a block of 60 starts
				// at y 80.
				List<NMMapBranch> kids = side.OrderBy(c => c.main.Frame.Y).ToList();
				float y = f.Top + f.Height / 2 - Block(kids) / 2;
				foreach (NMMapBranch c in kids) {
					// A branch added at a point keeps its place, though its own children are still
					// arranged. y is not advanced past it, although its height counted in the
					// centring block.
					if (c.Get("Placed", false)) { Place(c); continue; }
					float h = Height(c);
					RectangleF cf = c.main.Frame;
					// On the left side, the child's right edge sits gap before the parent's left
					// edge; on the right side, its left edge sits gap after the parent's right
					// edge. Vertically it is centred in its own slot of height h.
					MoveTo(c, new PointF(side.Key ? f.Left - gap - cf.Width : f.Right + gap, y + (h - cf.Height) / 2));
					// The child is moved before its children are placed, so they are laid out
					// around its new frame.
					Place(c);
					y += h + DerivedInterChildSpacing();
				}
			}
		}

		void MoveTo(NMMapBranch b, PointF p)
		{
			PointF old = b.main.Frame.Location;
			// No move means no undo step.
			if (old == p) return;
			float dx = p.X - old.X, dy = p.Y - old.Y;
			// Every graphic of the branch shifts by the same offset, but its child branches do not
			// move; Place moves them itself.
			foreach (NMGraphic g in b.Graphics()) g.Frame = new RectangleF(g.Frame.X + dx, g.Frame.Y + dy, g.Frame.Width, g.Frame.Height);
			// The inverse moves back to the old location and posts a redraw itself, since MoveTo
			// posts nothing.
			Undoable(() => { MoveTo(b, old); Post("GraphicNeedsRedraw"); });
		}

		// Link lines.
		/// <summary>Links two branches of this map with a line drawn in the preferences' style.</summary>
		public NMLinkLine PublicCreateLinkLineFromBranchToBranch(NMMapBranch start, NMMapBranch end)
		{
			// branch holds the start, which InheritedStrokeColor reads in the start-branch colour
			// mode, and end the other branch.
			var l = new NMLinkLine { branch = start, end = end };
			// The frame spans both branches' main shapes as they are at creation.
			l.Frame = RectangleF.Union(start.main.Frame, end.main.Frame);
			// The new link is appended, so hit testing, which walks the list from its end, tries
			// it first.
			Group("Add Link", () => AddLink(l, links.Count));
			return l;
		}

		public NSArray LinkLines() { return Array(links); }

		void AddLink(NMLinkLine l, int index)
		{
			links.Insert(index, l);
			// The inverse looks the link up by reference at undo time, so later reorders do not
			// misplace the removal.
			Undoable(() => RemoveLink(links.IndexOf(l)));
			Post("GraphicNeedsRedraw");
		}

		void RemoveLink(int index)
		{
			NMLinkLine l = links[index];
			links.RemoveAt(index);
			// The inverse does not reselect, so a link brought back by undo comes back unselected.
			Deselect(l);
			Undoable(() => AddLink(l, index));
			Post("GraphicNeedsRedraw");
		}

		void SetLinks(string name, string key, object value)
		{
			// Every selected link line takes the value in one undo group called name, and other
			// selected graphics are left alone. ToList copies the selection first.
			Group(name, () => { foreach (NMLinkLine l in selection.OfType<NMLinkLine>().ToList()) l.Set(key, value, "GraphicNeedsRedraw"); });
		}

		public void PublicSetSelectedLinkLineColorModeTo(int mode) { SetLinks("Link Color", "LinkColorMode", mode); }
		/// <summary>
		/// The System.Drawing colour is converted to an NSColor before it is stored.
		/// </summary>
		public void PublicSetSelectedLinkLineColorTo(Color color) { SetLinks("Link Color", "StrokeColor", (NSColor)color); }
		public void PublicSetSelectedLinkLineWidth(float width) { SetLinks("Link Width", "StrokeWidth", width); }
		/// <summary>
		/// Arrow styles are stored as 1 for an arrow and 0 for none.
		/// </summary>
		public void PublicSetSelectedLinkLinesHaveStartArrow(bool b) { SetLinks("Link Arrow", "LinkStartArrowStyle", b ? 1 : 0); }
		public void PublicSetSelectedLinkLinesHaveEndArrow(bool b) { SetLinks("Link Arrow", "LinkEndArrowStyle", b ? 1 : 0); }
		public void PublicSetSelectedLinkLinesStartArrowLength(float l) { SetLinks("Link Arrow", "LinkStartArrowLength", l); }
		public void PublicSetSelectedLinkLinesStartArrowWidth(float w) { SetLinks("Link Arrow", "LinkStartArrowWidth", w); }
		public void PublicSetSelectedLinkLinesEndArrowLength(float l) { SetLinks("Link Arrow", "LinkEndArrowLength", l); }
		public void PublicSetSelectedLinkLinesEndArrowWidth(float w) { SetLinks("Link Arrow", "LinkEndArrowWidth", w); }

		/// <summary>A copy of this map, made through the file format, appended to document d.</summary>
		public void PublicCopyMapToDocument(NMMapsDoc d)
		{
			// Writing the map and reading it back for d gives the copy its own objects instead of
			// this map's.
			NMMap copy = NMXmlArchiver.ReadMap(NMXmlArchiver.WriteMap(this), d);
			// Cached data is copied over unless d already holds the key. The map's background
			// image is looked up by its filename in this cache.
			foreach (var c in doc.cache) if (!d.cache.ContainsKey(c.Key)) d.cache[c.Key] = c.Value;
			// The copy is appended after d's last map, in an undo group of d.
			d.Group("Copy Map", () => d.InsertObjectInMapsAtIndex(copy, d.CountOfMaps()));
		}

		// View values of the map.
		public int BranchHideLevel() { return Get("BranchHideLevel", 0); }
		public void PublicSetBranchHideLevelCommitting(int level, bool committing) { Set("BranchHideLevel", level, "GraphicNeedsRedraw", committing); }
		public float ZoomAmount() { return Get("ZoomAmount", 0f); }
		public void SetZoomAmount(float zoom) { Set("ZoomAmount", zoom, "NMMapZoomNeedsUpdate", false); }
		public float ScaleAmount() { return Get("ScaleAmount", 0f); }
		public void SetScaleAmount(float scale) { Set("ScaleAmount", scale, "NMMapScaleNeedsUpdate", false); }

		/// <summary>The colour a first-level branch (or the root) starts from: the rainbow colour of
		/// its place among the root's children, or the map's default.</summary>
		internal NSColor DefaultColorOf(NMMapBranch b, bool stroke)
		{
			// Stroke colours get no rainbow: the map's own default, else the document's.
			if (stroke) return DefaultStrokeColor() ?? doc.DefaultStrokeColor();
			// Only mode 1 colours branches other than the root by their position.
			if (b.parent != null && DerivedGraphicColoringMode() == 1) {
				// The rainbow angle in radians becomes degrees, and each child of the root takes
				// an equal share of the circle; angle 0 with 4 children puts the child at index 1
				// at hue 90.
				float hue = DerivedRainbowAngle() * 180 / (float)Math.PI + 360f * root.children.IndexOf(b) / root.children.Count;
				// Full value and alpha 255, with the saturation taken from the setting in effect.
				return (NSColor)(Color)new HsvaColor(hue, DerivedRainbowSaturation(), 1, 255);
			}
			return DefaultGraphicColor() ?? doc.DefaultGraphicColor();
		}

		// Settings: the raw getter answers "use document" as the callers read it, Derived* the
		// value in effect.
		T Derived<T>(string key) { return Values.ContainsKey(key) ? (T)Values[key] : doc.Setting<T>(key); }
		/// <summary>
		/// 0 or 1 for a bool the map holds, and 2 when the key is absent and the document decides.
		/// A stored value that is not a bool makes the cast throw.
		/// </summary>
		int Tri(string key) { return Values.ContainsKey(key) ? ((bool)Values[key] ? 1 : 0) : 2; }

		public int LayoutAssistanceMode() { return Get("LayoutAssistanceMode", 0); }
		public int DerivedLayoutAssistanceMode() { return Derived<int>("LayoutAssistanceMode"); }
		/// <summary>Mode 0 (LAYOUT_NONE) hands the map back to its document's mode.</summary>
		public void PublicSetLayoutAssistanceModeForceLocal(int mode, int forceLocal) { SetLocal("LayoutAssistanceMode", mode, mode > 0 ? forceLocal : -1, "LayoutAssistanceModeChanged"); }
		/// <summary>
		/// 0 when the map holds no spacing of its own.
		/// </summary>
		public int FirstLevelSpacing() { return Get("FirstLevelSpacing", 0); }
		public int DerivedFirstLevelSpacing() { return Derived<int>("FirstLevelSpacing"); }
		public int DerivedInterChildSpacing() { return Derived<int>("InterChildSpacing"); }
		public int DerivedRepelDistance() { return Derived<int>("RepelDistance"); }
		public void PublicSetFirstLevelSpacingForceLocalCommitting(int s, int forceLocal, bool committing) { SetLocal("FirstLevelSpacing", s, forceLocal, "FirstLevelSpacingChanged", committing); }
		public void PublicSetInterChildSpacingForceLocalCommitting(int s, int forceLocal, bool committing) { SetLocal("InterChildSpacing", s, forceLocal, "InterChildSpacingChanged", committing); }
		public void PublicSetRepelDistanceSpacingForceLocalCommitting(int s, int forceLocal, bool committing) { SetLocal("RepelDistance", s, forceLocal, "RepelDistanceChanged", committing); }

		public bool UseMyOwnBackgroundSettings() { return Get("UseMyOwnBackgroundSettings", false); }
		public void SetUseMyOwnBackgroundSettings(bool own) { Set("UseMyOwnBackgroundSettings", own, "BackgroundImageChanged"); }
		/// <summary>
		/// Without own background settings, every background value comes from the document even
		/// when the map holds one. With them, a value the map lacks still falls back through
		/// Derived.
		/// </summary>
		T Background<T>(string key) { return UseMyOwnBackgroundSettings() ? Derived<T>(key) : doc.Setting<T>(key); }
		public NSString BackgroundImageFilename() { return Get<NSString>("BackgroundImageFilename", null); }
		public NSColor DerivedBackgroundColor() { return Background<NSColor>("BackgroundColor"); }
		public NSPoint DerivedBackgroundImageOffset() { return Background<NSPoint>("BackgroundImageOffset"); }
		public float DerivedBackgroundImageOpacity() { return Background<float>("BackgroundImageOpacity"); }
		public NSSize DerivedBackgroundImageSize() { return Background<NSSize>("BackgroundImageSize"); }
		public int DerivedBackgroundImageTileMode() { return Background<int>("BackgroundImageTileMode"); }
		public void PublicSetBackgroundColorForceLocal(NSColor c, int forceLocal) { SetLocal("BackgroundColor", c, forceLocal, "BackgroundColorChanged"); }
		public void PublicSetBackgroundImageOffsetForceLocalCommitting(NSPoint p, int forceLocal, bool committing) { SetLocal("BackgroundImageOffset", p, forceLocal, "BackgroundImageOffsetChanged", committing); }
		public void PublicSetBackgroundImageOpacityForceLocalCommitting(float o, int forceLocal, bool committing) { SetLocal("BackgroundImageOpacity", o, forceLocal, "BackgroundImageOpacityChanged", committing); }
		public void PublicSetBackgroundImageSizeForceLocalCommitting(NSSize s, int forceLocal, bool committing) { SetLocal("BackgroundImageSize", s, forceLocal, "BackgroundImageSizeChanged", committing); }
		public void PublicSetBackgroundImageTileModeForceLocal(int m, int forceLocal) { SetLocal("BackgroundImageTileMode", m, forceLocal, "BackgroundImageTilingModeChanged"); }

		/// <summary>Keeps the picture in the document's cached data under filename; null data
		/// removes the map's picture.</summary>
		public void PublicSetBackgroundImageDataAtFilenameForceLocal(NSData data, NSString filename, int forceLocal)
		{
			Group("Background Image", () => {
				// The data is cached under filename before the setting names it. With null data,
				// nothing is cached and the setting becomes null.
				if (data != null) doc.SetObjectInCachedDataForKey(data, filename);
				SetLocal("BackgroundImageFilename", data == null ? null : filename, forceLocal, "BackgroundImageChanged");
			});
		}

		public int GraphicColoringMode() { return Get("GraphicColoringMode", 0); }
		public int DerivedGraphicColoringMode() { return Derived<int>("GraphicColoringMode"); }
		public float DerivedRainbowAngle() { return Derived<float>("RainbowAngle"); }
		public float DerivedRainbowSaturation() { return Derived<float>("RainbowSaturation"); }
		public NSColor DefaultGraphicColor() { return Get<NSColor>("DefaultGraphicColor", null); }
		public NSColor DefaultStrokeColor() { return Get<NSColor>("DefaultStrokeColor", null); }
		public void PublicSetGraphicColoringModeForceLocal(int m, int forceLocal) { SetLocal("GraphicColoringMode", m, forceLocal, "GraphicColoringModeChanged"); }
		public void PublicSetRainbowAngleForceLocalCommitting(float a, int forceLocal, bool committing) { SetLocal("RainbowAngle", a, forceLocal, "RainbowAngleChanged", committing); }
		public void PublicSetRainbowSaturationForceLocalCommitting(float s, int forceLocal, bool committing) { SetLocal("RainbowSaturation", s, forceLocal, "RainbowAngleChanged", committing); }
		public void PublicSetDefaultGraphicColorForceLocal(NSColor c, int forceLocal) { SetLocal("DefaultGraphicColor", c, forceLocal, "DefaultFillColorChanged"); }
		public void PublicSetDefaultStrokeColorForceLocal(NSColor c, int forceLocal) { SetLocal("DefaultStrokeColor", c, forceLocal, "DefaultLineColorChanged"); }

		/// <summary>
		/// Counts only the map's own formats, and gives 0 when it holds none.
		/// </summary>
		public int CountOfOutlineFormatSettings() { NSArray a = Get<NSArray>("OutlineFormatSettings", null); return a == null ? 0 : (int)a.Count(); }
		public NSArray DerivedOutlineFormatSettings() { return Derived<NSArray>("OutlineFormatSettings"); }
		/// <summary>
		/// -1 when the map holds no level of its own.
		/// </summary>
		public int OutlineNumbersToLevel() { return Get("OutlineNumbersToLevel", -1); }
		public int DerivedOutlineNumbersToLevel() { return Derived<int>("OutlineNumbersToLevel"); }
		public bool DerivedChildOutlineNumberingTopDown() { return Derived<bool>("ChildOutlineNumberingTopDown"); }
		public int OrderingMode() { return Get("OrderingMode", -1); }
		public int DerivedOrderingMode() { return Derived<int>("OrderingMode"); }
		/// <summary>Option 0 defers to the document, and so does a map without formats of its own.</summary>
		public void PublicSetOutlineFormatSettingsForceLocal(NSArray format, int forceLocal) { SetLocal("OutlineFormatSettings", format, forceLocal > 0 && format != null && format.Count() > 0 ? forceLocal : -1, "OutlineFormatSettingChanged"); }
		public void PublicSetOutlineNumbersToLevelForceLocalCommitting(int level, int forceLocal, bool committing) { SetLocal("OutlineNumbersToLevel", level, forceLocal, "OutlineNumbersToLevelChanged", committing); }
		public void PublicSetChildOutlineNumberingTopDownForceLocal(bool b, int forceLocal) { SetLocal("ChildOutlineNumberingTopDown", b, forceLocal, "ChildOutlineNumbersTopDownChanged"); }
		public void PublicSetOrderingModeForceLocal(int m, int forceLocal) { SetLocal("OrderingMode", m, forceLocal, "OutlineFormatSettingChanged"); }

		public int AutomaticCheckBoxes() { return Tri("AutomaticCheckBoxes"); }
		public bool DerivedAutomaticCheckBoxes() { return Derived<bool>("AutomaticCheckBoxes"); }
		public void PublicSetAutomaticCheckboxesForceLocal(bool b, int forceLocal) { SetLocal("AutomaticCheckBoxes", b, forceLocal, null); }

		/// <summary>
		/// Answers the value in effect, the same as DerivedTextMaxWidth.
		/// </summary>
		public float TextMaxWidth() { return Derived<float>("TextMaxWidth"); }
		public int TextMaxWidthSet() { return Tri("TextMaxWidthSet"); }
		public float DerivedTextMaxWidth() { return Derived<float>("TextMaxWidth"); }
		public bool DerivedTextMaxWidthSet() { return Derived<bool>("TextMaxWidthSet"); }
		public int ContinuousSpellCheck() { return Tri("ContinuousSpellCheck"); }
		public bool DerivedContinuousSpellCheck() { return Derived<bool>("ContinuousSpellCheck"); }
		public void PublicSetContinuousSpellCheckForceLocal(bool b, int forceLocal) { SetLocal("ContinuousSpellCheck", b, forceLocal, null); }

		public void PublicSetTextMaxWidthTurnedOnForceLocalCommitting(float width, bool on, int forceLocal, bool committing)
		{
			Group("Constrain Text Width", () => {
				// Width and its on flag change in one undo group, and only the second change posts
				// a notification.
				SetLocal("TextMaxWidth", width, forceLocal, null, committing);
				SetLocal("TextMaxWidthSet", on, forceLocal, "ConstrainTextMaxWidthChanged", committing);
			});
		}

		const string Sw = "ScreenwriterLayoutChanged";
		public int IsSwDialogueBOPage() { return Tri("IsSwDialogueBOPage"); }
		public bool DerivedIsSwDialogueAutoChar() { return Derived<bool>("IsSwDialogueAutoChar"); }
		public bool DerivedIsSwDialogueBOPage() { return Derived<bool>("IsSwDialogueBOPage"); }
		/// <summary>
		/// The TON page flags come back as 1 or 0 rather than as bool.
		/// </summary>
		public int DerivedIsSwDialogueTONPage() { return Derived<bool>("IsSwDialogueTONPage") ? 1 : 0; }
		public bool DerivedIsSwSceneBOPage() { return Derived<bool>("IsSwSceneBOPage"); }
		public int DerivedIsSwSceneTONPage() { return Derived<bool>("IsSwSceneTONPage") ? 1 : 0; }
		public bool DerivedIsSceneContNoSwitch() { return Derived<bool>("IsSceneContNoSwitch"); }
		public NSString DerivedSwDialogueBOPageText() { return Derived<NSString>("SwDialogueBOPageText"); }
		public NSString DerivedSwDialogueTONPageText() { return Derived<NSString>("SwDialogueTONPageText"); }
		public NSString DerivedSwSceneBOPageText() { return Derived<NSString>("SwSceneBOPageText"); }
		public NSString DerivedSwSceneTONPageText() { return Derived<NSString>("SwSceneTONPageText"); }
		public void PublicSetIsSwDialogueAutoCharForceLocal(bool b, int forceLocal) { SetLocal("IsSwDialogueAutoChar", b, forceLocal, Sw); }
		public void PublicSetIsSwDialogueBOPageForceLocal(bool b, int forceLocal) { SetLocal("IsSwDialogueBOPage", b, forceLocal, Sw); }
		public void PublicSetIsSwDialogueTONPageForceLocal(bool b, int forceLocal) { SetLocal("IsSwDialogueTONPage", b, forceLocal, Sw); }
		public void PublicSetIsSwSceneBOPageForceLocal(bool b, int forceLocal) { SetLocal("IsSwSceneBOPage", b, forceLocal, Sw); }
		public void PublicSetIsSwSceneTONPageForceLocal(bool b, int forceLocal) { SetLocal("IsSwSceneTONPage", b, forceLocal, Sw); }
		public void PublicSetIsSwSceneContNoSwitchForceLocal(bool b, int forceLocal) { SetLocal("IsSceneContNoSwitch", b, forceLocal, Sw); }
		public void PublicSetSwDialogueBOPageTextForceLocal(NSString s, int forceLocal) { SetLocal("SwDialogueBOPageText", s, forceLocal, Sw); }
		public void PublicSetSwDialogueTONPageTextForceLocal(NSString s, int forceLocal) { SetLocal("SwDialogueTONPageText", s, forceLocal, Sw); }
		public void PublicSetSwSceneBOPageTextForceLocal(NSString s, int forceLocal) { SetLocal("SwSceneBOPageText", s, forceLocal, Sw); }
		public void PublicSetSwSceneTONPageTextForceLocal(NSString s, int forceLocal) { SetLocal("SwSceneTONPageText", s, forceLocal, Sw); }

		// Display options: read as bool or as 0/1/2 (2 = as the document), set with forceLocal.
		NMDisplayOption Option(string key) { return new NMDisplayOption(Values.ContainsKey(key) ? (bool?)Values[key] : null, Derived<bool>(key)); }
		/// <summary>
		/// Each option carries the map's own value, or null when it holds none, together with the
		/// value in effect.
		/// </summary>
		public NMDisplayOption HideAllCheckboxes() { return Option("HideAllCheckboxes"); }
		public NMDisplayOption HidePriorities() { return Option("HidePriorities"); }
		public NMDisplayOption HidePercentComplete() { return Option("HidePercentComplete"); }
		public NMDisplayOption HideTextIndicators() { return Option("HideTextIndicators"); }
		public NMDisplayOption HideSWTextIndicators() { return Option("HideSWTextIndicators"); }
		/// <summary>
		/// Negates the hide option's value as a bool, so the answer follows the document when the
		/// map holds no value.
		/// </summary>
		public bool ShowingSWTextIndicators() { return !HideSWTextIndicators(); }
		public NMDisplayOption ShowingLinks() { return Option("ShowLinks"); }
		public NMDisplayOption ShowingAttachedGraphics() { return Option("ShowAttachedGraphics"); }
		public NMDisplayOption ShowingShadows() { return Option("ShowShadows"); }
		public NMDisplayOption DisplayingOutlineNumbers() { return Option("DisplayingOutlineNumbers"); }
		public NMDisplayOption DisplayingBoundaries() { return Option("DisplayingBoundaries"); }
		public void HideAllCheckboxes(bool b, int forceLocal) { SetLocal("HideAllCheckboxes", b, forceLocal, "HideCheckboxesChanged"); }
		public void HidePriorities(bool b, int forceLocal) { SetLocal("HidePriorities", b, forceLocal, "HidePrioritiesChanged"); }
		public void HidePercentComplete(bool b, int forceLocal) { SetLocal("HidePercentComplete", b, forceLocal, "HidePercentageCompleteChanged"); }
		public void HideTextIndicators(bool b, int forceLocal) { SetLocal("HideTextIndicators", b, forceLocal, "HideTextIndicatorsChanged"); }
		public void HideSWTextIndicators(bool b, int forceLocal) { SetLocal("HideSWTextIndicators", b, forceLocal, "HideSWTextIndicatorsChanged"); }
		public void ShowLinks(bool b, int forceLocal) { SetLocal("ShowLinks", b, forceLocal, "ShowLinkLinesChanged"); }
		public void ShowAttachedGraphics(bool b, int forceLocal) { SetLocal("ShowAttachedGraphics", b, forceLocal, "HideAttachedGraphicsChanged"); }
		/// <summary>
		/// Shadows post a plain redraw rather than a notification of their own.
		/// </summary>
		public void ShowShadows(bool b, int forceLocal) { SetLocal("ShowShadows", b, forceLocal, "GraphicNeedsRedraw"); }
	}
}
