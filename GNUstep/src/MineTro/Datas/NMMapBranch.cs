/*
 * Holds one node of a map tree and the graphics that draw it, and edits them through helpers
 * inherited from NMObject. Each graphic the branch holds is linked back to it through Own.
 * Replacing the main graphic, connection or enclosed picture therefore goes through SetMain,
 * ReplaceMain or SetImage, which relink, deselect and register the reverse step. Boundary reads
 * fall back in order: the branch's own value, then the document's Setting, then the user
 * preference. Text-width reads fall back to the map's derived value. Edits that change several
 * values, or walk up through the ancestors, run inside one named Group.
 */
namespace MineTro.Datas
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using GNUstep.AppKit;
	using GNUstep.Foundation;

	/// <summary>
	/// A node of a map: its shape (main graphic), enclosed text and image, the connection to its
	/// parent, attached graphics and notes, its boundary, task data and screenplay text. Boundary
	/// values it does not hold come from its document's boundary defaults.
	/// </summary>
	public class NMMapBranch : NMObject
	{
		/// <summary>
		/// The map this branch sits in. While it is null, Doc and UndoManager give null, and
		/// boundary and text-width reads use preference defaults.
		/// </summary>
		internal NMMap map;
		internal NMMapBranch parent;
		/// <summary>
		/// Child branches in order; Subtree, GetMaximumBranchLevel and the checkbox roll-up all
		/// walk this list.
		/// </summary>
		internal readonly List<NMMapBranch> children = new List<NMMapBranch>();
		/// <summary>
		/// Further graphics attached to the branch; Graphics lists them after the branch's own
		/// ones.
		/// </summary>
		internal readonly List<NMGraphic> linked = new List<NMGraphic>();
		internal readonly List<NMAttachedText> texts = new List<NMAttachedText>();
		/// <summary>
		/// main gives the branch its shape and its BranchType; image is the enclosed picture and
		/// may be null.
		/// </summary>
		internal NMGraphic main, image;
		internal NMTextArea text;
		/// <summary>
		/// Line to the parent; may be null, and PublicChangeToBranchType then leaves it null.
		/// </summary>
		internal NMConnectionGraphic connection;

		internal override NMMapsDoc Doc { get { return map == null ? null : map.Document(); } }

		/// <summary>A branch of the given GRAPHIC_CLASS whose enclosed text reads title.</summary>
		internal static NMMapBranch Make(int type, string title)
		{
			var b = new NMMapBranch();
			b.text = (NMTextArea)NMGraphic.Create(5);
			// A null title becomes an empty string here and in the width below.
			b.text.Values["Text"] = new NSAttributedString().InitWithString(title ?? "");
			b.Own(b.text);
			// Type 1 gets an NMTitleConnection and any other type a plain NMConnectionGraphic;
			// PublicChangeToBranchType follows the same rule.
			b.SetMain(NMGraphic.Create(type), type == 1 ? new NMTitleConnection() : new NMConnectionGraphic());
			// Main and text share one frame, 30 high and 7 per title character plus 20 wide, at
			// least 60: a 10-character title gives max(60, 90) = 90, an empty or null title gives
			// 60.
			b.main.Frame = b.text.Frame = new RectangleF(0, 0, Math.Max(60, 7 * (title ?? "").Length + 20), 30);
			return b;
		}

		/// <summary>
		/// Links a graphic back to this branch; null is passed over so optional graphics need no
		/// check.
		/// </summary>
		internal void Own(NMGraphic g) { if (g != null) g.branch = this; }

		internal void SetMain(NMGraphic m, NMConnectionGraphic c)
		{
			main = m; connection = c;
			// The new graphics are linked here, but the ones they replace keep their branch link,
			// which lets ReplaceMain hand them back on undo.
			Own(m); Own(c);
		}

		/// <summary>This branch and all below it, parents first.</summary>
		internal IEnumerable<NMMapBranch> Subtree()
		{
			yield return this;
			// Recursive pre-order walk: a branch comes before its children, and each child's
			// subtree ends before the next starts, so root with children A (holding A1) and B
			// yields root, A, A1, B.
			foreach (NMMapBranch c in children) foreach (NMMapBranch d in c.Subtree()) yield return d;
		}

		internal IEnumerable<NMGraphic> Graphics()
		{
			// Order is main, text, image, connection, then linked graphics; null slots are
			// dropped, so a branch without picture or connection yields fewer items.
			return new NMGraphic[] { main, text, image, connection }.Where(g => g != null).Concat(linked);
		}

		public NMMap Map() { return map; }
		public NMMapBranch Parent() { return parent; }
		public NSArray Children() { return Array(children); }
		public uint CountOfChildren() { return (uint)children.Count; }
		public id ObjectInChildrenAtIndex(uint index) { return children[(int)index]; }
		/// <summary>
		/// Depth of the deepest descendant: 0 for a leaf, 1 when all children are leaves, 2 when
		/// some child has children of its own.
		/// </summary>
		public int GetMaximumBranchLevel() { return children.Count == 0 ? 0 : 1 + children.Max(c => c.GetMaximumBranchLevel()); }
		public NMGraphic MainGraphic() { return main; }
		public NMTextArea EnclosedTextArea() { return text; }
		public NMGraphic EnclosedImage() { return image; }
		public NMConnectionGraphic ConnectionGraphic() { return connection; }
		public NSArray LinkedGraphics() { return Array(linked); }
		public NSUndoManager UndoManager() { return Doc == null ? null : Doc.UndoManager(); }

		public void RemoveObjectFromLinkedGraphicsAtIndex(uint index)
		{
			// Deselects first, while the index still points at the graphic being removed.
			map.Deselect(linked[(int)index]);
			ListRemove(linked, (int)index, "GraphicNeedsRedraw");
		}

		public int BranchType() { return main.GraphicClass; }

		/// <summary>Gives the branch a new main graphic of the type, keeping the old one's own values.</summary>
		public void PublicChangeToBranchType(int type)
		{
			// Choosing the current type does nothing, so no undo group is opened.
			if (type == BranchType()) return;
			NMGraphic m = NMGraphic.Create(type);
			// Copies every stored value except Class, so the new graphic keeps the class Create
			// gave it and takes over all the old one's other values.
			foreach (var v in main.Values.Where(v => v.Key != "Class")) m.Values[v.Key] = v.Value;
			// A connection is rebuilt only when one exists, by Make's rule for type 1, and all its
			// values are copied.
			NMConnectionGraphic c = connection == null ? null : type == 1 ? new NMTitleConnection() : new NMConnectionGraphic();
			if (c != null) foreach (var v in connection.Values) c.Values[v.Key] = v.Value;
			// The swap runs in ReplaceMain so that the undo step can call the same method back.
			Group("Change Branch Type", () => ReplaceMain(m, c));
		}

		void ReplaceMain(NMGraphic m, NMConnectionGraphic c)
		{
			NMGraphic oldMain = main;
			NMConnectionGraphic oldConnection = connection;
			// Selection is checked before deselecting so the new main graphic can take the old
			// one's place in it.
			bool selected = map.selection.Contains(oldMain);
			map.Deselect(oldMain);
			SetMain(m, c);
			if (selected) map.Select(m);
			// Undo calls ReplaceMain with the old pair, which swaps back and restores selection by
			// the same steps.
			Undoable(() => ReplaceMain(oldMain, oldConnection));
			Post("GraphicNeedsRedraw");
		}

		public bool ChildrenHidden() { return Get("ChildrenHidden", false); }
		public void PublicSetChildrenHidden(bool hidden) { Set("ChildrenHidden", hidden, "GraphicNeedsRedraw"); }

		// Boundary: a value the branch does not hold is the document's default.
		T Boundary<T>(string key) { return Values.ContainsKey(key) || map == null ? Get(key, NMPreferences.Get<T>(key)) : map.Document().Setting<T>(key); }
		/// <summary>
		/// HasBoundary does not go through Boundary: without its own key it is false whatever the
		/// document holds.
		/// </summary>
		public bool HasBoundary() { return Get("HasBoundary", false); }
		/// <summary>
		/// These reads use Boundary: a branch holding BoundaryMargin 5 reports 5, one holding none
		/// reports its document's value, say 12, and a detached branch without its own value
		/// reports the preference.
		/// </summary>
		public bool BoundaryDrawsFill() { return Boundary<bool>("BoundaryDrawsFill"); }
		public bool BoundaryDrawsLine() { return Boundary<bool>("BoundaryDrawsLine"); }
		public bool BoundaryInheritsLineColor() { return Boundary<bool>("BoundaryInheritsLineColor"); }
		public NSColor BoundaryFillColor() { return Boundary<NSColor>("BoundaryFillColor"); }
		public NSColor BoundaryLineColor() { return Boundary<NSColor>("BoundaryLineColor"); }
		public int BoundaryLineStyle() { return Boundary<int>("BoundaryLineStyle"); }
		public int BoundaryCornerStyle() { return Boundary<int>("BoundaryCornerStyle"); }
		public float BoundaryLineWidth() { return Boundary<float>("BoundaryLineWidth"); }
		public float BoundaryCurveRadius() { return Boundary<float>("BoundaryCurveRadius"); }
		public float BoundaryMargin() { return Boundary<float>("BoundaryMargin"); }
		public void PublicSetHasBoundary(bool b) { Set("HasBoundary", b, "GraphicNeedsRedraw"); }
		public void PublicSetBoundaryDrawsFill(bool b) { Set("BoundaryDrawsFill", b, "SetBoundaryFillColor"); }
		public void PublicSetBoundaryDrawsLine(bool b) { Set("BoundaryDrawsLine", b, "SetBoundaryLineColor"); }
		public void PublicSetBoundaryInheritsLineColor(bool b) { Set("BoundaryInheritsLineColor", b, "SetBoundaryLineColor"); }
		public void PublicSetBoundaryFillColor(Color c) { Set("BoundaryFillColor", (NSColor)c, "SetBoundaryFillColor"); }
		public void PublicSetBoundaryLineColor(Color c) { Set("BoundaryLineColor", (NSColor)c, "SetBoundaryLineColor"); }
		public void PublicSetBoundaryLineStyle(int s) { Set("BoundaryLineStyle", s, "SetBoundaryLineStyle"); }
		public void PublicSetBoundaryCornerStyle(int s) { Set("BoundaryCornerStyle", s, "SetBoundaryCornerStyle"); }
		/// <summary>
		/// The three numeric boundary setters pass committing on to Set together with the value and
		/// notification name.
		/// </summary>
		public void PublicSetBoundaryLineWidthIsCommitting(float w, bool committing) { Set("BoundaryLineWidth", w, "SetBoundaryLineWidth", committing); }
		public void PublicSetBoundaryCurveRadiusIsCommitting(float r, bool committing) { Set("BoundaryCurveRadius", r, "SetBoundaryCurveRadius", committing); }
		public void PublicSetBoundaryMarginIsCommitting(float m, bool committing) { Set("BoundaryMargin", m, "SetBoundaryMargin", committing); }

		public bool HideChildrenOutlineNumbers() { return Get("HideChildrenOutlineNumbers", false); }
		public bool ResetChildrenOutlineNumbers() { return Get("ResetChildrenOutlineNumbers", false); }
		public NSArray ChildrenOutlineNumberFormatOverride() { return Get<NSArray>("ChildrenOutlineNumberFormatOverride", null); }
		public void PublicSetChildrenOutlineNumbersHidden(bool b) { Set("HideChildrenOutlineNumbers", b, "GraphicNeedsRedraw"); }
		public void PublicSetChildrenOutlineNumbersReset(bool b) { Set("ResetChildrenOutlineNumbers", b, "GraphicNeedsRedraw"); }
		public void PublicSetOutlineNumberFormatOverride(NSArray format) { Set("ChildrenOutlineNumberFormatOverride", format, "GraphicNeedsRedraw"); }

		// Task data.
		public bool ShowCheckBox() { return Get("ShowCheckBox", false); }
		/// <summary>
		/// 0 when the branch stores no state; PublicSetCheckBoxState lists the values in use.
		/// </summary>
		public int CheckBoxState() { return Get("CheckBoxState", 0); }
		public int Priority() { return Get("Priority", 0); }
		public NSDate StartDate() { return Get<NSDate>("StartDate", null); }
		public NSDate EndDate() { return Get<NSDate>("EndDate", null); }
		public float Duration() { return Get("Duration", 0f); }
		public int DurationUnits() { return Get("DurationUnits", 0); }
		public float PercentageComplete() { return Get("PercentageComplete", 0f); }
		public void PublicSetShowCheckbox(bool b) { Set("ShowCheckBox", b, "GraphicNeedsRedraw"); }
		public void PublicSetPriority(int p) { Set("Priority", p, "GraphicNeedsRedraw"); }
		public void PublicSetStartDate(NSCalendarDate d) { Set("StartDate", d, "GraphicNeedsRedraw"); }
		public void PublicSetEndDate(NSCalendarDate d) { Set("EndDate", d, "GraphicNeedsRedraw"); }
		public void PublicSetDuration(float d) { Set("Duration", d, "GraphicNeedsRedraw"); }
		public void PublicSetDurationUnits(int u) { Set("DurationUnits", u, "GraphicNeedsRedraw"); }
		public void PublicSetPercentageComplete(float p) { Set("PercentageComplete", p, "GraphicNeedsRedraw"); }

		/// <summary>Sets the checkbox (1 checked, 0 clear, -1 mixed). With automatic checkboxes
		/// each ancestor showing a checkbox then sums up its children's.</summary>
		public void PublicSetCheckBoxState(int state)
		{
			// The branch's own change and all ancestor updates share one Group.
			Group("Change Checkbox", () => {
				Set("CheckBoxState", state, "GraphicNeedsRedraw");
				// Without a map, or with automatic checkboxes off, only this branch changes.
				if (map == null || !map.DerivedAutomaticCheckBoxes()) return;
				// Walks from the nearest parent upward, so each ancestor reads children whose
				// states were already updated in earlier passes.
				for (NMMapBranch p = parent; p != null; p = p.parent) {
					// Only children that show a checkbox count, and their distinct states decide:
					// {1,1} gives 1, {1,0} gives -1, {0} gives 0.
					var states = p.children.Where(c => c.ShowCheckBox()).Select(c => c.CheckBoxState()).Distinct().ToList();
					// An ancestor without its own checkbox, or without checkbox children, keeps
					// its state, but the walk still goes on to its parent.
					if (p.ShowCheckBox() && states.Count > 0)
						p.Set("CheckBoxState", states.Count == 1 ? states[0] : -1, "GraphicNeedsRedraw");
				}
			});
		}

		/// <summary>
		/// The branch's own width first; otherwise the map's derived width, or the preference width
		/// while detached.
		/// </summary>
		public float TextMaxWidth() { return Get("TextMaxWidth", map == null ? NMPreferences.cls_ConstrainedWidth() : map.DerivedTextMaxWidth()); }
		/// <summary>
		/// With no stored flag a detached branch reads false.
		/// </summary>
		public bool TextMaxWidthSet() { return Get("TextMaxWidthSet", map != null && map.DerivedTextMaxWidthSet()); }

		public void PublicContstrainToWidthTurnOn(float width, bool on)
		{
			// Only the second Set names a notification, and it runs after the width is already
			// stored.
			Group("Constrain Text Width", () => {
				Set("TextMaxWidth", width, null);
				Set("TextMaxWidthSet", on, "ConstrainTextMaxWidthChanged");
			});
		}

		/// <summary>
		/// 1 when the branch stores no position.
		/// </summary>
		public int TextRelativePosition() { return Get("TextRelativePosition", 1); }
		public void PublicSetTextRelativePosition(int p) { Set("TextRelativePosition", p, "GraphicNeedsRedraw"); }

		/// <summary>Keeps the picture in the document's cached data and shows it at its own size
		/// scaled down to fit maxSize.</summary>
		public void PublicSetEnclosedImageFromDataWithTypeOfSize(NSData data, NSString type, NSSize maxSize)
		{
			// The bytes are decoded only to learn the picture's size and are cached unchanged;
			// data that System.Drawing cannot read throws here, before any group opens.
			byte[] bytes = data.GetBytes();
			SizeF size;
			using (var img = Image.FromStream(new MemoryStream(bytes))) size = img.Size;
			// Scale is capped at 1, so pictures are only shrunk: 400 by 100 with maxSize 200 by
			// 200 gives min(1, 0.5, 2) = 0.5 and shows at 200 by 50.
			float scale = Math.Min(1, Math.Min(maxSize.width / size.Width, maxSize.height / size.Height));
			NMGraphic g = NMGraphic.Create(6);
			// A fresh Guid in each name gives every call its own cache key, so a new picture does
			// not replace the cached bytes of an earlier one.
			NSString file = string.Format("Images/Branch{0}/Image.{1}", Guid.NewGuid().ToString("N"), type);
			g.Values["ImageFilename"] = file;
			// The picture sits at the main graphic's top-left corner at the scaled size.
			g.Frame = new RectangleF(main.Frame.Location, new SizeF(size.Width * scale, size.Height * scale));
			Group("Set Image", () => {
				// Caching the bytes and swapping the picture share one Group.
				map.Document().SetObjectInCachedDataForKey(data, file);
				SetImage(g);
			});
		}

		/// <summary>Loads the picture of a file; null removes the enclosed image.</summary>
		public void PublicSetEnclosedImageFromFilename(NSString filename)
		{
			// The file's extension without its dot becomes the type, so photo.png gives png, and
			// the unlimited maxSize keeps the picture at its own size; null with no picture
			// present does nothing.
			if (filename != null)
				PublicSetEnclosedImageFromDataWithTypeOfSize(new NSData(File.ReadAllBytes(filename)), Path.GetExtension(filename).TrimStart('.'), new NSSize(float.MaxValue, float.MaxValue));
			else if (image != null)
				Group("Remove Image", () => SetImage(null));
		}

		void SetImage(NMGraphic g)
		{
			NMGraphic old = image;
			// The old picture leaves the selection before it leaves the branch.
			map.Deselect(old);
			image = g;
			Own(g);
			// Undo calls SetImage with the old picture, which deselects and unlinks the newer one
			// by the same steps.
			Undoable(() => SetImage(old));
			Post("GraphicNeedsRedraw");
		}

		public NSString ScreenWriterText() { return Get<NSString>("ScreenWriterText", null); }
		public void SetScreenWriterText(NSString text) { Set("ScreenWriterText", text, "GraphicNeedsRedraw"); }
		/// <summary>
		/// Printing of the screenplay text is on unless the branch stores false.
		/// </summary>
		public bool PrintScreenWriterText() { return Get("PrintScreenWriterText", true); }
		public void SetPrintScreenWriterText(bool print) { Set("PrintScreenWriterText", print, "PrintSWTextChanged"); }

		public NSArray AttachedTextArray() { return Array(texts); }
		public uint CountOfAttachedTextArray() { return (uint)texts.Count; }

		public void InsertObjectInAttachedTextArrayAtIndex(NMAttachedText text, uint index)
		{
			// The callback links the text to this branch when on is true and clears the link when
			// it is false.
			ListInsert(texts, (int)index, text, "GraphicNeedsRedraw", (t, on) => t.branch = on ? this : null);
		}

		public void RemoveObjectFromAttachedTextArrayAtIndex(uint index)
		{
			// Same link rule as insertion, so a text's branch field follows its place in this
			// list.
			ListRemove(texts, (int)index, "GraphicNeedsRedraw", (t, on) => t.branch = on ? this : null);
		}
	}
}
