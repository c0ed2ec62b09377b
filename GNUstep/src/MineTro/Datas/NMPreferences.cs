/*
 * Keeps the user's defaults in a dictionary that is loaded on first use from an XML string in the
 * settings store, and falls back to a fixed table for any key never set. Values loads the store
 * once per process. Get returns the stored value or else the default. Set changes one key and then
 * saves every stored value again. The static accessors tie each preference to its setting key,
 * converting enums to and from the ints that are stored, and values use NMXmlArchiver's value
 * format, the same one document settings use.
 */
namespace MineTro.Datas
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Xml.Linq;
	using GNUstep.AppKit;
	using GNUstep.Foundation;
	using MineTro.Datas.XmlPasteboard;
	using ZendeRel.Utils;

	/// <summary>
	/// The user's defaults, last in the chain map, document, preferences. Values share their keys
	/// with the document settings and are kept between runs in the user's settings store.
	/// </summary>
	public static class NMPreferences
	{
		/// <summary>Values match the rainbow and specified-colour modes of a document.</summary>
		public enum COLORING_MODE { COLORINGMODE_DYNAMIC = 1, COLORINGMODE_STATIC = 2 }

		/// <summary>What the settings store keeps: the values as the document file writes them.</summary>
		public class Stored { public string Xml; }

		/// <summary>
		/// Same name for both TryLoad and Save, so what Set writes is what the next run's first
		/// read of Values finds.
		/// </summary>
		const string File = "NMPreferences.xml";
		/// <summary>
		/// Null until the first read through Values. After that it holds only keys loaded from the
		/// store or set during this run, never the defaults.
		/// </summary>
		static Dictionary<string, object> values;

		/// <summary>
		/// Color.FromArgb with three components gives an opaque colour, so for example C(255, 255,
		/// 255) is opaque white.
		/// </summary>
		static NSColor C(int r, int g, int b) { return (NSColor)Color.FromArgb(r, g, b); }

		/// <summary>
		/// Fallback for every key Get is asked for; a key absent both here and from the stored
		/// values makes Get throw KeyNotFoundException. Each entry's boxed type must match the T
		/// callers pass: LineWidth is 1f, so Get&lt;float&gt; works, while Get&lt;int&gt; on it
		/// throws InvalidCastException.
		/// </summary>
		static readonly Dictionary<string, object> defaults = new Dictionary<string, object> {
			{ "GraphicClassIdentifier", 1 }, { "AttachedGraphicClassIdentifier", 2 },
			{ "LayoutAssistanceMode", (int)LayoutAssistanceMode.Assisted },
			{ "FirstLevelSpacing", 100 }, { "InterChildSpacing", 30 }, { "RepelDistance", 10 },
			{ "OrderingMode", 1 }, { "OutlineNumbersToLevel", 0 }, { "ChildOutlineNumberingTopDown", true },
			{ "OutlineFormatSettings", new NSArray() }, { "DisplayingOutlineNumbers", false },
			{ "TextMaxWidth", 200f }, { "TextMaxWidthSet", false }, { "ContinuousSpellCheck", true },
			{ "AutomaticCheckBoxes", false },
			{ "GraphicColoringMode", (int)COLORING_MODE.COLORINGMODE_DYNAMIC }, { "RainbowAngle", 0f }, { "RainbowSaturation", 0.5f },
			{ "DefaultGraphicColor", C(255, 255, 224) }, { "DefaultStrokeColor", C(64, 64, 64) },
			{ "BackgroundColor", C(255, 255, 255) }, { "BackgroundImageOffset", new NSPoint(0, 0) },
			{ "BackgroundImageOpacity", 1f }, { "BackgroundImageSize", new NSSize(0, 0) }, { "BackgroundImageTileMode", 0 },
			{ "BoundaryDrawsFill", true }, { "BoundaryDrawsLine", true }, { "BoundaryInheritsLineColor", true },
			{ "BoundaryFillColor", C(235, 235, 235) }, { "BoundaryLineColor", C(128, 128, 128) },
			{ "BoundaryLineStyle", 0 }, { "BoundaryCornerStyle", 2 }, { "BoundaryLineWidth", 1f },
			{ "BoundaryCurveRadius", 10f }, { "BoundaryMargin", 8f },
			{ "IsSwDialogueAutoChar", true }, { "IsSwDialogueBOPage", true }, { "IsSwDialogueTONPage", true },
			{ "IsSwSceneBOPage", true }, { "IsSwSceneTONPage", true }, { "IsSceneContNoSwitch", false },
			{ "SwDialogueBOPageText", new NSString("(MORE)") }, { "SwDialogueTONPageText", new NSString("(CONT'D)") },
			{ "SwSceneBOPageText", new NSString("(CONTINUED)") }, { "SwSceneTONPageText", new NSString("CONTINUED:") },
			{ "HideAllCheckboxes", false }, { "HidePriorities", false }, { "HidePercentComplete", false },
			{ "HideTextIndicators", false }, { "HideSWTextIndicators", false }, { "ShowLinks", true },
			{ "ShowAttachedGraphics", true }, { "ShowShadows", true }, { "DisplayingBoundaries", true },
			{ "ScaleAmount", 100f }, { "ZoomAmount", 100f },
			{ "LineWidth", 1f }, { "RectCornerAmount", 8f }, { "ShadowColor", C(160, 160, 160) },
			{ "LinkColorMode", 0 }, { "LinkLineColor", C(0, 0, 192) }, { "LinkLineWidth", 2f },
			{ "LinkStartArrowStyle", 0 }, { "LinkEndArrowStyle", 1 }, { "LinkStartArrowLength", 10f },
			{ "LinkStartArrowWidth", 8f }, { "LinkEndArrowLength", 10f }, { "LinkEndArrowWidth", 8f },
			{ "SaveBackup", true },
		};

		static Dictionary<string, object> Values {
			get {
				// Loaded once: if the store has no entry, or the entry or its Xml is null, the
				// dictionary stays empty and every key falls back to defaults.
				if (values == null) {
					values = new Dictionary<string, object>();
					Stored s;
					// Each child element's "k" attribute becomes the key and its typed value is
					// rebuilt by ReadValue; child elements are taken whatever their name.
					if (SettingsWriter.TryLoad(File, out s) && s != null && s.Xml != null)
						foreach (XElement e in XElement.Parse(s.Xml).Elements())
							values[(string)e.Attribute("k")] = NMXmlArchiver.ReadValue(e);
				}
				return values;
			}
		}

		/// <summary>
		/// A stored value wins over the default; the cast is an unboxing, so T must be the exact
		/// stored type.
		/// </summary>
		internal static T Get<T>(string key)
		{
			object v;
			return (T)(Values.TryGetValue(key, out v) ? v : defaults[key]);
		}

		/// <summary>
		/// Each call rewrites the whole store, so changing several keys saves once per key.
		/// </summary>
		internal static void Set(string key, object value)
		{
			// The dictionary already holds the new value before saving. If its type has no case in
			// WriteValue, the FormatException surfaces here with the value still set in memory.
			Values[key] = value;
			// Written as "v" elements carrying "k", the form the loading loop in Values reads
			// back.
			var x = new XElement("preferences", Values.Select(p => NMXmlArchiver.WriteValue("v", p.Key, p.Value)));
			SettingsWriter.Save(File, new Stored { Xml = x.ToString() });
		}

		/// <summary>
		/// Each accessor reads or writes one key, and the key can differ from the method name, as
		/// here where the branch type lives under GraphicClassIdentifier.
		/// </summary>
		public static int cls_BranchType() { return Get<int>("GraphicClassIdentifier"); }
		public static void cls_SetBranchType(int t) { Set("GraphicClassIdentifier", t); }
		public static int cls_AttachedGraphicType() { return Get<int>("AttachedGraphicClassIdentifier"); }
		public static NSColor cls_BackgroundColor() { return Get<NSColor>("BackgroundColor"); }
		public static void cls_SetBackgroundColor(NSColor c) { Set("BackgroundColor", c); }
		/// <summary>
		/// Not a stored setting: built on every call from the system default font's name at 10
		/// points, with no setter.
		/// </summary>
		public static NSFont cls_BranchNotesFont() { return NSFont.cls_FontWithNameSize(SystemFonts.DefaultFont.Name, 10); }
		public static int cls_BranchOrderingMode() { return Get<int>("OrderingMode"); }
		public static void cls_SetBranchOrderingMode(int m) { Set("OrderingMode", m); }
		public static int cls_BranchRepelDistance() { return Get<int>("RepelDistance"); }
		public static void cls_SetBranchRepelDistance(int d) { Set("RepelDistance", d); }
		public static int cls_BranchSpacingBetweenChildren() { return Get<int>("InterChildSpacing"); }
		public static void cls_SetBranchSpacingBetweenChildren(int d) { Set("InterChildSpacing", d); }
		public static int cls_BranchSpacingFirstLevel() { return Get<int>("FirstLevelSpacing"); }
		public static void cls_SetBranchSpacingFirstLevel(int d) { Set("FirstLevelSpacing", d); }
		/// <summary>
		/// Stored as int and cast back; an out-of-range stored int such as 3 casts without error to
		/// an unnamed COLORING_MODE value.
		/// </summary>
		public static COLORING_MODE cls_ColoringMode() { return (COLORING_MODE)Get<int>("GraphicColoringMode"); }
		public static void cls_SetColoringMode(COLORING_MODE m) { Set("GraphicColoringMode", (int)m); }
		public static float cls_ConstrainedWidth() { return Get<float>("TextMaxWidth"); }
		public static void cls_SetConstrainedWidth(float w) { Set("TextMaxWidth", w); }
		public static bool cls_WidthConstrained() { return Get<bool>("TextMaxWidthSet"); }
		public static void cls_SetWidthConstrained(bool b) { Set("TextMaxWidthSet", b); }
		public static bool cls_DisplayingOutlineNumbers() { return Get<bool>("DisplayingOutlineNumbers"); }
		public static void cls_SetDisplayingOutlineNumbers(bool b) { Set("DisplayingOutlineNumbers", b); }
		public static NSColor cls_FillColor() { return Get<NSColor>("DefaultGraphicColor"); }
		public static void cls_SetFillColor(NSColor c) { Set("DefaultGraphicColor", c); }
		public static NSColor cls_LineColor() { return Get<NSColor>("DefaultStrokeColor"); }
		public static void cls_SetLineColor(NSColor c) { Set("DefaultStrokeColor", c); }
		public static float cls_LineWidth() { return Get<float>("LineWidth"); }
		public static void cls_SetLineWidth(float w) { Set("LineWidth", w); }
		/// <summary>
		/// Default is Assisted (2); as with the colouring mode, whatever int is stored is cast
		/// without a range check.
		/// </summary>
		public static LayoutAssistanceMode cls_LayoutAssistanceMode() { return (LayoutAssistanceMode)Get<int>("LayoutAssistanceMode"); }
		public static void cls_SetLayoutAssistanceMode(LayoutAssistanceMode m) { Set("LayoutAssistanceMode", (int)m); }
		public static int cls_LinkColorMode() { return Get<int>("LinkColorMode"); }
		public static void cls_SetLinkColorMode(int m) { Set("LinkColorMode", m); }
		public static NSColor cls_LinkLineColor() { return Get<NSColor>("LinkLineColor"); }
		/// <summary>
		/// Takes a System.Drawing.Color and converts it on storing, while the getter returns the
		/// NSColor.
		/// </summary>
		public static void cls_SetLinkLineColor(Color c) { Set("LinkLineColor", (NSColor)c); }
		public static float cls_LinkLineWidth() { return Get<float>("LinkLineWidth"); }
		public static void cls_SetLinkLineWidth(float w) { Set("LinkLineWidth", w); }
		public static int cls_LinkStartArrowStyle() { return Get<int>("LinkStartArrowStyle"); }
		public static void cls_SetLinkStartArrowStyle(int s) { Set("LinkStartArrowStyle", s); }
		public static float cls_LinkStartArrowLength() { return Get<float>("LinkStartArrowLength"); }
		public static void cls_SetLinkStartArrowLength(float l) { Set("LinkStartArrowLength", l); }
		public static float cls_LinkStartArrowWidth() { return Get<float>("LinkStartArrowWidth"); }
		public static void cls_SetLinkStartArrowWidth(float w) { Set("LinkStartArrowWidth", w); }
		public static int cls_LinkEndArrowStyle() { return Get<int>("LinkEndArrowStyle"); }
		public static void cls_SetLinkEndArrowStyle(int s) { Set("LinkEndArrowStyle", s); }
		public static float cls_LinkEndArrowLength() { return Get<float>("LinkEndArrowLength"); }
		public static void cls_SetLinkEndArrowLength(float l) { Set("LinkEndArrowLength", l); }
		public static float cls_LinkEndArrowWidth() { return Get<float>("LinkEndArrowWidth"); }
		public static void cls_SetLinkEndArrowWidth(float w) { Set("LinkEndArrowWidth", w); }
		public static float cls_RainbowAngle() { return Get<float>("RainbowAngle"); }
		public static void cls_SetRainbowAngle(float a) { Set("RainbowAngle", a); }
		public static float cls_RainbowSaturation() { return Get<float>("RainbowSaturation"); }
		public static void cls_SetRainbowSaturation(float s) { Set("RainbowSaturation", s); }
		public static float cls_RectCornerAmount() { return Get<float>("RectCornerAmount"); }
		public static void cls_SetRectCornerAmount(float a) { Set("RectCornerAmount", a); }
		/// <summary>
		/// Read-only from this class; no setter is present.
		/// </summary>
		public static bool cls_SaveBackup() { return Get<bool>("SaveBackup"); }

		/// <summary>
		/// Returns a new shadow on every call. Only its colour comes from the settings; the offset
		/// (3, -3) and blur radius 3 are fixed.
		/// </summary>
		public static NSShadow cls_Shadow()
		{
			var s = new NSShadow();
			s.SetShadowColor(Get<NSColor>("ShadowColor"));
			s.SetShadowOffset(new NSSize(3, -3));
			s.SetShadowBlurRadius(3);
			return s;
		}
	}
}
