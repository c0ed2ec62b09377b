namespace MineTro.Datas
{
	using System.Drawing;
	using GNUstep.AppKit;
	using GNUstep.Foundation;

	/// <summary>
	/// A shape on a map: a branch's main shape, its enclosed text or image, its connection to the
	/// parent, a graphic attached to it, or a link line. A colour left to inherit comes from the
	/// parent branch, down to the first level, which takes the map's colours.
	/// </summary>
	public class NMGraphic : NMObject
	{
		internal NMMapBranch branch;

		public NMGraphic() { }

		internal unsafe NMGraphic(objc_object* oid) : base(oid) { }

		/// <summary>Makes the graphic of a MineTro.GUI.GRAPHIC_CLASS value.</summary>
		internal static NMGraphic Create(int graphicClass)
		{
			NMGraphic g = graphicClass == 2 ? new NMRectangle() : graphicClass == 4 ? new NMFlexiBranch()
				: graphicClass == 5 || graphicClass == 8 ? new NMTextArea() : new NMGraphic();
			g.Values["Class"] = graphicClass;
			return g;
		}

		internal override NMMapsDoc Doc { get { return branch == null || branch.map == null ? null : branch.map.Document(); } }

		internal int GraphicClass { get { return Get("Class", 0); } }

		internal RectangleF Frame { get { return Get("Frame", RectangleF.Empty); } set { Values["Frame"] = value; } }

		public NMMapBranch Branch() { return branch; }

		/// <summary>Makes this graphic part of its map's selection, if it is on the map.</summary>
		public bool TryToSelect()
		{
			if (branch == null || branch.map == null || !branch.map.Holds(this)) return false;
			branch.map.Select(this);
			return true;
		}

		public bool CanDrawFill() { int c = GraphicClass; return c >= 2 && c <= 5 || c == 8; }
		public bool CanDrawStroke() { return true; }
		public bool DrawsFill() { return Get("DrawsFill", CanDrawFill()); }
		public bool DrawsStroke() { return Get("DrawsStroke", true); }
		public bool DrawsShadow() { return Get("DrawsShadow", false); }
		public bool InheritsFill() { return Get("InheritsFill", true); }
		public bool InheritsStroke() { return Get("InheritsStroke", true); }
		public bool InheritsShadow() { return Get("InheritsShadow", true); }
		public int StrokeStyle() { return Get("StrokeStyle", 0); }
		public virtual float StrokeWidth() { return Get("StrokeWidth", NMPreferences.cls_LineWidth()); }
		public int CornerMode() { return Get("CornerMode", 0); }
		public float CornerAmount() { return Get("CornerAmount", NMPreferences.cls_RectCornerAmount()); }
		public NSString ImageFilename() { return Get<NSString>("ImageFilename", null); }

		public NSColor InheritedFillColor() { return Inherited(false); }
		public virtual NSColor InheritedStrokeColor() { return Inherited(true); }

		/// <summary>The colour in effect: the own one, else the main graphic's of the branch, else
		/// the parent's, and on the first level the map's default or rainbow colour.</summary>
		internal NSColor Inherited(bool stroke)
		{
			NSColor own = Get<NSColor>(stroke ? "StrokeColor" : "FillColor", null);
			if (own != null && !(stroke ? InheritsStroke() : InheritsFill())) return own;
			NMMapBranch b = branch;
			if (b == null || b.map == null) return own ?? (stroke ? NMPreferences.cls_LineColor() : NMPreferences.cls_FillColor());
			if (this != b.main && b.main != null) return b.main.Inherited(stroke);
			if (b.parent != null && b.parent.parent != null) return b.parent.main.Inherited(stroke);
			return b.map.DefaultColorOf(b, stroke);
		}

		public NSShadow InheritedShadow()
		{
			if (InheritsShadow()) return NMPreferences.cls_Shadow();
			var s = new NSShadow();
			s.SetShadowColor(Get("ShadowColor", NMPreferences.cls_Shadow().ShadowColor()));
			s.SetShadowOffset(Get("ShadowOffset", new NSSize(3, -3)));
			s.SetShadowBlurRadius(Get("ShadowBlurRadius", 3f));
			return s;
		}

		const string Redraw = "GraphicNeedsRedraw";
		public void PublicSetDrawsFill(bool b) { Set("DrawsFill", b, Redraw); }
		public void PublicSetDrawsStroke(bool b) { Set("DrawsStroke", b, Redraw); }
		public void PublicSetDrawsShadow(bool b) { Set("DrawsShadow", b, Redraw); }
		public void PublicSetInheritsFill(bool b) { Set("InheritsFill", b, Redraw); }
		public void PublicSetInheritsStroke(bool b) { Set("InheritsStroke", b, Redraw); }
		public void SetInheritsShadow(bool b) { Set("InheritsShadow", b, Redraw); }
		public void PublicSetFillColor(NSColor c) { Set("FillColor", c, Redraw); }
		public void PublicSetStrokeColor(NSColor c) { Set("StrokeColor", c, Redraw); }
		public void PublicSetStrokeStyle(int s) { Set("StrokeStyle", s, Redraw); }
		public void PublicSetStrokeWidth(float w) { Set("StrokeWidth", w, Redraw); }
		public void PublicSetShadowColor(NSColor c) { Set("ShadowColor", c, Redraw); }
		public void PublicSetShadowBlurRadius(float r) { Set("ShadowBlurRadius", r, Redraw); }
		public void PublicSetShadowOffset(NSSize o) { Set("ShadowOffset", o, Redraw); }
		public void PublicSetCornerMode(int m) { Set("CornerMode", m, Redraw); }
		public void PublicSetCornerAmount(float a) { Set("CornerAmount", a, Redraw); }
	}

	/// <summary>The line from a branch to its parent.</summary>
	public class NMConnectionGraphic : NMGraphic
	{
		public NMConnectionGraphic() { }

		internal unsafe NMConnectionGraphic(objc_object* oid) : base(oid) { }
	}

	/// <summary>The main graphic of a flexible branch, which is selected through itself.</summary>
	public class NMFlexiBranch : NMGraphic { }

	/// <summary>A line linking two branches, drawn in the start's, the end's or its own colour.</summary>
	public class NMLinkLine : NMGraphic
	{
		public enum NM_COLOR_MODE { START_BRANCH = 0, END_BRANCH = 1, USER = 2 }

		internal NMMapBranch end;

		public int ColorMode() { return Get("LinkColorMode", NMPreferences.cls_LinkColorMode()); }
		public int StartArrowStyle() { return Get("LinkStartArrowStyle", NMPreferences.cls_LinkStartArrowStyle()); }
		public float StartArrowLength() { return Get("LinkStartArrowLength", NMPreferences.cls_LinkStartArrowLength()); }
		public float StartArrowWidth() { return Get("LinkStartArrowWidth", NMPreferences.cls_LinkStartArrowWidth()); }
		public int EndArrowStyle() { return Get("LinkEndArrowStyle", NMPreferences.cls_LinkEndArrowStyle()); }
		public float EndArrowLength() { return Get("LinkEndArrowLength", NMPreferences.cls_LinkEndArrowLength()); }
		public float EndArrowWidth() { return Get("LinkEndArrowWidth", NMPreferences.cls_LinkEndArrowWidth()); }
		public override float StrokeWidth() { return Get("StrokeWidth", NMPreferences.cls_LinkLineWidth()); }

		public override NSColor InheritedStrokeColor()
		{
			switch (ColorMode()) {
			case (int)NM_COLOR_MODE.START_BRANCH: return branch.main.InheritedStrokeColor();
			case (int)NM_COLOR_MODE.END_BRANCH: return end.main.InheritedStrokeColor();
			default: return Get("StrokeColor", NMPreferences.cls_LinkLineColor());
			}
		}
	}

	public partial class NMTextArea
	{
		public NSAttributedString Text() { return Get("Text", new NSAttributedString().InitWithString("")); }

		/// <summary>The root's text names its map, so changing it (or undoing that) also renames the map's tab.</summary>
		public void SetText(NSAttributedString text)
		{
			NSAttributedString old = Get<NSAttributedString>("Text", null);
			Set("Text", text, "GraphicNeedsRedraw", false);
			Undoable(() => SetText(old));
			if (branch != null && branch.parent == null && branch.text == this && branch.map != null) branch.map.Post("UpdateMapTabs");
		}

		public void PublicSetFont(NSFont font) { SetAttribute("NSFont", font); }

		public void PublicSetForegroundColor(NSColor color) { SetAttribute("NSColor", color); }

		/// <summary>Gives the whole text one value of an attribute (keys as in Cocoa).</summary>
		void SetAttribute(string name, id value)
		{
			var t = new NSMutableAttributedString();
			t.AppendAttributedString(Text());
			t.AddAttributeValueRange(name, value, new NSRange(0, t.Length()));
			SetText(t);
		}
	}

	/// <summary>A note of a branch, one per category, kept with its text.</summary>
	public class NMAttachedText : NMObject
	{
		internal NMMapBranch branch;

		internal override NMMapsDoc Doc { get { return branch == null || branch.map == null ? null : branch.map.Document(); } }

		public NMAttachedText InitWithCategoryAndUndoManager(NSString category, NSUndoManager undoManager)
		{
			Values["Category"] = category;
			return this;
		}

		public NSString Category() { return Get<NSString>("Category", ""); }

		public NSAttributedString Text() { return Get("Text", new NSAttributedString().InitWithString("")); }

		public void SetText(NSAttributedString text) { Set("Text", text, "GraphicNeedsRedraw"); }

		public void PublicSetText(NSAttributedString text) { Group("Typing", () => SetText(text)); }
	}
}
