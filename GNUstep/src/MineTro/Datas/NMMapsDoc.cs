/*
 * Keeps a document's maps, resources, cached picture bytes and document-wide settings. Each
 * setting is read through Setting, which returns the document's own value or else the user
 * preference under the same key. Branches look up their boundary values through that same Setting
 * under the same keys, so the boundary defaults here reach every branch without its own value.
 * Edits go through the inherited Set and Group helpers with a notification name per setting.
 * SaveToFile and LoadFromFile pass the whole document through NMXmlArchiver as XML, and
 * ScreenplayLines scans every branch's screenplay text for scene headings and character cues.
 */
namespace MineTro.Datas
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Xml.Linq;
	using GNUstep.AppKit;
	using GNUstep.Foundation;
	using MineTro.Datas.XmlPasteboard;

	/// <summary>
	/// A document: its maps, metadata, resources, cached data (pictures by file name), the
	/// document-wide settings that maps follow, and the undo manager of all its changes. A setting
	/// the document does not hold is the user's preference.
	/// </summary>
	public class NMMapsDoc : NMObject
	{
		/// <summary>
		/// Maps in order; CurrentMapNumber indexes into this list.
		/// </summary>
		internal readonly List<NMMap> maps = new List<NMMap>();
		internal readonly List<NMResource> resources = new List<NMResource>();
		/// <summary>
		/// Picture bytes by file name; branch pictures and the background picture are both stored
		/// here, and entries remain after their picture is removed.
		/// </summary>
		internal readonly Dictionary<string, NSData> cache = new Dictionary<string, NSData>();
		/// <summary>
		/// One undo manager for the whole document; branches reach it through their Doc.
		/// </summary>
		readonly NSUndoManager undoManager = new NSUndoManager();
		/// <summary>
		/// Set by LoadFromFile to the path read, or by SetMDFilename; SaveToFile leaves it
		/// unchanged.
		/// </summary>
		NSString filename;

		internal override NMMapsDoc Doc { get { return this; } }

		/// <summary>
		/// The stored object is unboxed straight to T, so it has to be of that exact type; a boxed
		/// double read as float throws.
		/// </summary>
		internal T Setting<T>(string key) { return Values.ContainsKey(key) ? (T)Values[key] : NMPreferences.Get<T>(key); }

		/// <summary>A new document without maps, created now.</summary>
		public override id Init()
		{
			// Creation time as seconds since the Unix epoch, measured in UTC.
			Values["CreationDate"] = new NSCalendarDate().InitWithTimeIntervalSince1970((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
			return this;
		}

		public NSUndoManager UndoManager() { return undoManager; }
		public NSString Filename() { return filename; }
		public void SetMDFilename(NSString name) { filename = name; }

		/// <summary>Writes the document to path; a written file loads back as the same document.</summary>
		public NMFileIOSaveCode SaveToFile(NSString path)
		{
			// Save date and revision are updated before serializing so the file carries them: a
			// document at revision 3 is written as revision 4.
			Values["LastSaveDate"] = new NSCalendarDate().InitWithTimeIntervalSince1970((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
			Values["RevisionNumber"] = RevisionNumber() + 1;
			XDocument x;
			// Any failure while building the XML returns SAVE_COULDNT_CREATE_DICTIONARY; only IO
			// and access errors while writing give SAVE_COULDNT_CREATE_FILE, and other exceptions
			// from Save propagate.
			try { x = new XDocument(NMXmlArchiver.WriteDocument(this)); } catch (Exception) { return NMFileIOSaveCode.SAVE_COULDNT_CREATE_DICTIONARY; }
			try { x.Save(path); } catch (IOException) { return NMFileIOSaveCode.SAVE_COULDNT_CREATE_FILE; } catch (UnauthorizedAccessException) { return NMFileIOSaveCode.SAVE_COULDNT_CREATE_FILE; }
			return NMFileIOSaveCode.SAVE_SUCCESSFUL;
		}

		/// <summary>Reads a document written by SaveToFile; null with the reason when it cannot.</summary>
		public static NMMapsDoc LoadFromFile(NSString path, out NMFileIOLoadCode code)
		{
			XElement x;
			// Any failure to open or parse the file gives LOAD_COULDNT_READ_FILE, as does a root
			// element not named NMMapsDoc.
			try { x = XElement.Load(path); } catch (Exception) { code = NMFileIOLoadCode.LOAD_COULDNT_READ_FILE; return null; }
			if (x.Name != "NMMapsDoc") { code = NMFileIOLoadCode.LOAD_COULDNT_READ_FILE; return null; }
			// The version attribute must equal NMXmlArchiver.Version exactly, and a missing
			// attribute also counts as the wrong version; exceptions from ReadDocument propagate.
			if ((string)x.Attribute("version") != NMXmlArchiver.Version) { code = NMFileIOLoadCode.LOAD_FILE_WRONG_VERSION; return null; }
			NMMapsDoc d = NMXmlArchiver.ReadDocument(x);
			// The loaded document keeps the path it was read from as its file name.
			d.SetMDFilename(path);
			code = NMFileIOLoadCode.LOAD_SUCCESSFUL;
			return d;
		}

		// Maps.
		public NSArray Maps() { return Array(maps); }
		public uint CountOfMaps() { return (uint)maps.Count; }
		public id ObjectInMapsAtIndex(uint index) { return maps[(int)index]; }
		/// <summary>
		/// The callback sets the map's doc to this document whatever its flag, and removal passes
		/// no callback, so a removed map keeps that link.
		/// </summary>
		public void InsertObjectInMapsAtIndex(NMMap map, uint index) { ListInsert(maps, (int)index, map, "UpdateMapTabs", (m, on) => m.doc = this); }
		public void RemoveObjectFromMapsAtIndex(uint index) { ListRemove(maps, (int)index, "UpdateMapTabs"); }
		public void PublicDeleteMapAtIndex(int index) { Group("Delete Map", () => RemoveObjectFromMapsAtIndex((uint)index)); }

		public void PublicMoveMapFromIndexToIndex(int from, int to)
		{
			// The map is taken before removal, and to indexes the shortened list: moving [A,B,C]
			// from 0 to 2 removes A, giving [B,C], then inserts it at 2, giving [B,C,A].
			NMMap m = maps[from];
			Group("Move Map", () => { RemoveObjectFromMapsAtIndex((uint)from); InsertObjectInMapsAtIndex(m, (uint)to); });
		}

		/// <summary>The current map's index; once the last maps are deleted, the last one left.</summary>
		public int CurrentMapNumber() { return Math.Max(0, Math.Min(Get("CurrentMapNumber", 0), maps.Count - 1)); }
		/// <summary>
		/// The index is not checked here; CurrentMapNumber clamps it when read, so 5 with three
		/// maps reads 2 and any value with no maps reads 0.
		/// </summary>
		public void PublicSetCurrentMap(int index) { Set("CurrentMapNumber", index, "UpdateMapTabs", false); }
		public float ScaleAmount() { return Setting<float>("ScaleAmount"); }
		public float ZoomAmount() { return Setting<float>("ZoomAmount"); }

		// Metadata.
		public NSString Creator() { return Get<NSString>("Creator", ""); }
		public NSString Organization() { return Get<NSString>("Organization", ""); }
		public NSString Comments() { return Get<NSString>("Comments", ""); }
		/// <summary>
		/// Returns a new empty array on each call while no keywords are stored.
		/// </summary>
		public NSArray Keywords() { return Get("Keywords", new NSArray()); }
		public NSDate CreationDate() { return Get<NSDate>("CreationDate", null); }
		public NSDate LastSaveDate() { return Get<NSDate>("LastSaveDate", null); }
		public int RevisionNumber() { return Get("RevisionNumber", 0); }

		public void PublicSetDocumentMetaDataWithCreatorOrganizationKeywordsComments(NSString creator, NSString organization, NSMutableArray keywords, NSString comments)
		{
			// All four values change within one Group, and none of the four Set calls names a
			// notification.
			Group("Document Properties", () => {
				Set("Creator", creator, null);
				Set("Organization", organization, null);
				Set("Keywords", keywords, null);
				Set("Comments", comments, null);
			});
		}

		// Resources and cached data.
		public NSArray Resources() { return Array(resources); }
		/// <summary>
		/// The resource is pointed at this document before insertion; removal leaves that link in
		/// place.
		/// </summary>
		public void InsertObjectInResourcesAtIndex(NMResource resource, uint index) { resource.doc = this; ListInsert(resources, (int)index, resource, null); }
		public void RemoveObjectFromResourcesAtIndex(uint index) { ListRemove(resources, (int)index, null); }
		/// <summary>
		/// A null key or an unknown name gives null instead of throwing.
		/// </summary>
		public id ObjectForKeyInCachedData(NSString key) { NSData d; return key != null && cache.TryGetValue(key, out d) ? d : null; }
		/// <summary>
		/// Replaces any data already stored under the same name.
		/// </summary>
		public void SetObjectInCachedDataForKey(NSData data, NSString key) { cache[key] = data; }

		// Default graphic types.
		public int GraphicClassIdentifier() { return Setting<int>("GraphicClassIdentifier"); }
		public int AttachedGraphicClassIdentifier() { return Setting<int>("AttachedGraphicClassIdentifier"); }
		/// <summary>
		/// The branch and attached-graphic defaults post different notifications.
		/// </summary>
		public void SetMDGraphicClassIdentifier(int c) { Set("GraphicClassIdentifier", c, "DefaultBranchTypeChanged"); }
		public void SetMDAttachedGraphicClassIdentifier(int c) { Set("AttachedGraphicClassIdentifier", c, "DefaultGraphicTypeChanged"); }

		// Layout.
		public int LayoutAssistanceMode() { return Setting<int>("LayoutAssistanceMode"); }
		public int FirstLevelSpacing() { return Setting<int>("FirstLevelSpacing"); }
		public int InterChildSpacing() { return Setting<int>("InterChildSpacing"); }
		public int RepelDistance() { return Setting<int>("RepelDistance"); }
		public void PublicSetLayoutAssistanceMode(int m) { Set("LayoutAssistanceMode", m, "LayoutAssistanceModeChanged"); }
		public void PublicSetFirstLevelSpacing(int s) { Set("FirstLevelSpacing", s, "FirstLevelSpacingChanged"); }
		public void PublicSetSpacingBetweenChildren(int s) { Set("InterChildSpacing", s, "InterChildSpacingChanged"); }
		public void PublicSetRepelDistance(int d) { Set("RepelDistance", d, "RepelDistanceChanged"); }

		// Outline numbering.
		public int OrderingMode() { return Setting<int>("OrderingMode"); }
		public NSArray OutlineFormatSettings() { return Setting<NSArray>("OutlineFormatSettings"); }
		public int OutlineNumbersToLevel() { return Setting<int>("OutlineNumbersToLevel"); }
		public bool ChildOutlineNumberingTopDown() { return Setting<bool>("ChildOutlineNumberingTopDown"); }
		public void PublicSetOrderingMode(int m) { Set("OrderingMode", m, "OutlineFormatSettingChanged"); }
		public void PublicSetOutlineFormatSettings(NSArray f) { Set("OutlineFormatSettings", f, "OutlineFormatSettingChanged"); }
		public void PublicSetOutlineNumbersToLevel(int l) { Set("OutlineNumbersToLevel", l, "OutlineNumbersToLevelChanged"); }
		public void PublicSetChildOutlineNumberingTopDown(bool b) { Set("ChildOutlineNumberingTopDown", b, "ChildOutlineNumbersTopDownChanged"); }

		// Text and tasks.
		public float TextMaxWidth() { return Setting<float>("TextMaxWidth"); }
		public bool TextMaxWidthSet() { return Setting<bool>("TextMaxWidthSet"); }
		public bool ContinuousSpellCheck() { return Setting<bool>("ContinuousSpellCheck"); }
		public bool AutomaticCheckBoxes() { return Setting<bool>("AutomaticCheckBoxes"); }
		public void PublicSetAutomaticCheckboxes(bool b) { Set("AutomaticCheckBoxes", b, null); }

		public void PublicSetTextMaxWidthTurnedOn(float width, bool on)
		{
			Group("Constrain Text Width", () => {
				Set("TextMaxWidth", width, null);
				Set("TextMaxWidthSet", on, "ConstrainTextMaxWidthChanged");
			});
		}

		// Colours.
		public int GraphicColoringMode() { return Setting<int>("GraphicColoringMode"); }
		public float RainbowAngle() { return Setting<float>("RainbowAngle"); }
		public float RainbowSaturation() { return Setting<float>("RainbowSaturation"); }
		public NSColor DefaultGraphicColor() { return Setting<NSColor>("DefaultGraphicColor"); }
		public NSColor DefaultStrokeColor() { return Setting<NSColor>("DefaultStrokeColor"); }
		public void PublicSetGraphicColoringMode(int m) { Set("GraphicColoringMode", m, "GraphicColoringModeChanged"); }
		public void PublicSetRainbowAngle(float a) { Set("RainbowAngle", a, "RainbowAngleChanged"); }
		public void PublicSetRainbowSaturation(float s) { Set("RainbowSaturation", s, "RainbowAngleChanged"); }
		public void PublicSetDefaultGraphicColor(NSColor c) { Set("DefaultGraphicColor", c, "DefaultFillColorChanged"); }
		public void PublicSetDefaultStrokeColor(NSColor c) { Set("DefaultStrokeColor", c, "DefaultLineColorChanged"); }

		// Background.
		public NSColor BackgroundColor() { return Setting<NSColor>("BackgroundColor"); }
		public NSString BackgroundImageFilename() { return Get<NSString>("BackgroundImageFilename", null); }
		public NSPoint BackgroundImageOffset() { return Setting<NSPoint>("BackgroundImageOffset"); }
		public float BackgroundImageOpacity() { return Setting<float>("BackgroundImageOpacity"); }
		public NSSize BackgroundImageSize() { return Setting<NSSize>("BackgroundImageSize"); }
		public int BackgroundImageTileMode() { return Setting<int>("BackgroundImageTileMode"); }
		public void PublicSetBackgroundColor(Color c) { Set("BackgroundColor", (NSColor)c, "BackgroundColorChanged"); }
		public void PublicSetBackgroundImageOffset(NSPoint p) { Set("BackgroundImageOffset", p, "BackgroundImageOffsetChanged"); }
		public void PublicSetBackgroundImageOpacity(float o) { Set("BackgroundImageOpacity", o, "BackgroundImageOpacityChanged"); }
		public void PublicSetBackgroundImageSize(NSSize s) { Set("BackgroundImageSize", s, "BackgroundImageSizeChanged"); }
		public void PublicSetBackgroundImageTileMode(int m) { Set("BackgroundImageTileMode", m, "BackgroundImageTilingModeChanged"); }

		/// <summary>Keeps the picture in the cached data under filename; null data removes the picture.</summary>
		public void PublicSetBackgroundImageDataAtFilename(NSData data, NSString filename)
		{
			// With data, the bytes are cached and the name recorded; null data clears the recorded
			// name but leaves earlier bytes in the cache.
			Group("Background Image", () => {
				if (data != null) SetObjectInCachedDataForKey(data, filename);
				Set("BackgroundImageFilename", data == null ? null : filename, "BackgroundImageChanged");
			});
		}

		// Boundary defaults.
		public bool BoundaryDefaultDrawsFill() { return Setting<bool>("BoundaryDrawsFill"); }
		/// <summary>
		/// These use the keys a branch looks up through Boundary, so a value set here shows on
		/// every branch that holds none of its own.
		/// </summary>
		public bool BoundaryDefaultDrawsLine() { return Setting<bool>("BoundaryDrawsLine"); }
		public bool BoundaryDefaultInheritsLineColor() { return Setting<bool>("BoundaryInheritsLineColor"); }
		public NSColor BoundaryDefaultFillColor() { return Setting<NSColor>("BoundaryFillColor"); }
		public NSColor BoundaryDefaultLineColor() { return Setting<NSColor>("BoundaryLineColor"); }
		public int BoundaryDefaultLineStyle() { return Setting<int>("BoundaryLineStyle"); }
		public int BoundaryDefaultCornerStyle() { return Setting<int>("BoundaryCornerStyle"); }
		public float BoundaryDefaultLineWidth() { return Setting<float>("BoundaryLineWidth"); }
		public float BoundaryDefaultCurveRadius() { return Setting<float>("BoundaryCurveRadius"); }
		public float BoundaryDefaultMargin() { return Setting<float>("BoundaryMargin"); }
		/// <summary>
		/// Each default setter posts the same notification as its branch-level counterpart.
		/// </summary>
		public void PublicSetBoundaryDefaultDrawsFill(bool b) { Set("BoundaryDrawsFill", b, "SetBoundaryFillColor"); }
		public void PublicSetBoundaryDefaultDrawsLine(bool b) { Set("BoundaryDrawsLine", b, "SetBoundaryLineColor"); }
		public void PublicSetBoundaryDefaultInheritsLineColor(bool b) { Set("BoundaryInheritsLineColor", b, "SetBoundaryLineColor"); }
		public void PublicSetBoundaryDefaultFillColor(NSColor c) { Set("BoundaryFillColor", c, "SetBoundaryFillColor"); }
		public void PublicSetBoundaryDefaultLineColor(NSColor c) { Set("BoundaryLineColor", c, "SetBoundaryLineColor"); }
		public void PublicSetBoundaryDefaultLineStyle(int s) { Set("BoundaryLineStyle", s, "SetBoundaryLineStyle"); }
		public void PublicSetBoundaryDefaultCornerStyle(int s) { Set("BoundaryCornerStyle", s, "SetBoundaryCornerStyle"); }
		public void PublicSetBoundaryDefaultLineWidth(float w) { Set("BoundaryLineWidth", w, "SetBoundaryLineWidth"); }
		public void PublicSetBoundaryDefaultCurveRadius(float r) { Set("BoundaryCurveRadius", r, "SetBoundaryCurveRadius"); }
		public void PublicSetBoundaryDefaultMargin(float m) { Set("BoundaryMargin", m, "SetBoundaryMargin"); }

		// Screenwriting.
		const string Sw = "ScreenwriterLayoutChanged";
		public bool IsSwDialogueAutoChar() { return Setting<bool>("IsSwDialogueAutoChar"); }
		public bool IsSwDialogueBOPage() { return Setting<bool>("IsSwDialogueBOPage"); }
		public bool IsSwDialogueTONPage() { return Setting<bool>("IsSwDialogueTONPage"); }
		public bool IsSwSceneBOPage() { return Setting<bool>("IsSwSceneBOPage"); }
		public bool IsSwSceneTONPage() { return Setting<bool>("IsSwSceneTONPage"); }
		public bool IsSceneContNoSwitch() { return Setting<bool>("IsSceneContNoSwitch"); }
		public NSString SwDialogueBOPageText() { return Setting<NSString>("SwDialogueBOPageText"); }
		public NSString SwDialogueTONPageText() { return Setting<NSString>("SwDialogueTONPageText"); }
		public NSString SwSceneBOPageText() { return Setting<NSString>("SwSceneBOPageText"); }
		public NSString SwSceneTONPageText() { return Setting<NSString>("SwSceneTONPageText"); }
		/// <summary>
		/// Every screenwriting setter posts the single notification held in Sw.
		/// </summary>
		public void PublicSetIsSwDialogueAutoChar(bool b) { Set("IsSwDialogueAutoChar", b, Sw); }
		public void PublicSetIsSwDialogueBOPage(bool b) { Set("IsSwDialogueBOPage", b, Sw); }
		public void PublicSetIsSwDialogueTONPage(bool b) { Set("IsSwDialogueTONPage", b, Sw); }
		public void PublicSetIsSwSceneBOPage(bool b) { Set("IsSwSceneBOPage", b, Sw); }
		public void PublicSetIsSwSceneTONPage(bool b) { Set("IsSwSceneTONPage", b, Sw); }
		public void PublicSetIsSwSceneContNoSwitch(bool b) { Set("IsSceneContNoSwitch", b, Sw); }
		public void PublicSetSwDialogueBOPageText(NSString s) { Set("SwDialogueBOPageText", s, Sw); }
		public void PublicSetSwDialogueTONPageText(NSString s) { Set("SwDialogueTONPageText", s, Sw); }
		public void PublicSetSwSceneBOPageText(NSString s) { Set("SwSceneBOPageText", s, Sw); }
		public void PublicSetSwSceneTONPageText(NSString s) { Set("SwSceneTONPageText", s, Sw); }

		/// <summary>Scene headings (INT./EXT. lines) of the screenplays of all branches that start with prefix.</summary>
		public NSArray FilteredScenesUsingString(NSString prefix) { return ScreenplayLines(prefix, true); }

		/// <summary>Character cues (upper-case lines that are no scene heading) starting with prefix.</summary>
		public NSArray FilteredCharactersUsingString(NSString prefix) { return ScreenplayLines(prefix, false); }

		/// <summary>
		/// Feeds both filters: collects screenplay lines, keeps headings or cues, then filters by
		/// prefix, removes duplicates and sorts.
		/// </summary>
		NSArray ScreenplayLines(string prefix, bool scenes)
		{
			// Matches a heading start followed by a dot or space in any case: "INT. KITCHEN - DAY"
			// and "i/e car" match, "INTERIOR" does not.
			var scene = new Regex(@"^(INT|EXT|INT\./EXT|I/E)[\. ]", RegexOptions.IgnoreCase);
			// Every branch of every map, roots first, gives its screenplay text if it has one;
			// text that parses as XML yields the values of its leaf elements, other text is split
			// on newlines, and each piece is split again, trimmed and dropped if empty.
			var lines = maps.SelectMany(m => m.root.Subtree()).Select(b => b.ScreenWriterText()).Where(t => t != null)
				.SelectMany(t => { try { return XElement.Parse(t).DescendantsAndSelf().Where(e => !e.HasElements).Select(e => e.Value); } catch (Exception) { return ((string)t).Split('\n'); } })
				.SelectMany(v => v.Split('\n')).Select(l => l.Trim()).Where(l => l.Length > 0);
			// A cue is a non-heading line of at most 40 characters, all upper case and with a
			// letter; a trailing parenthetical is then cut from the first opening bracket, so "BOB
			// (O.S.) (CONT'D)" becomes "BOB".
			var found = scenes ? lines.Where(l => scene.IsMatch(l))
				: lines.Where(l => !scene.IsMatch(l) && l.Length <= 40 && l == l.ToUpperInvariant() && l.Any(char.IsLetter)).Select(l => Regex.Replace(l, @"\s*\(.*\)$", ""));
			// The prefix is matched case-insensitively after cues are cut, and a null prefix
			// matches all; Distinct is case-sensitive, so "INT. house" and "INT. HOUSE" are both
			// kept.
			return Array(found.Where(l => l.StartsWith(prefix ?? "", StringComparison.OrdinalIgnoreCase)).Distinct().OrderBy(l => l).Select(l => (NSString)l));
		}
	}
}
