/*
 * Tests the map model. One test walks every edit back and forth through undo, one saves and
 * reloads a document, one checks that map settings fall back to the document and then to
 * preferences, and one checks which notifications changes post. Dump renders a document as text
 * from public getters, so whole states compare as strings. NewDocument builds a document with the
 * given number of maps and clears its undo stack, so the first undo step belongs to the test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using GNUstep.AppKit;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using Xunit;

namespace Tests.Model
{
	public class ModelTests
	{
		/// <summary>
		/// Init runs before maps are inserted, and clearing undo afterwards keeps those insertions
		/// from counting as steps.
		/// </summary>
		static NMMapsDoc NewDocument(int maps)
		{
			var doc = new NMMapsDoc();
			doc.Init();
			for (uint i = 0; i < maps; i++)
				doc.InsertObjectInMapsAtIndex(new NMMap().InitWithDocument(doc), i);
			doc.UndoManager().RemoveAllActions();
			return doc;
		}

		static NMMapBranch Child(NMMapBranch b, uint i) { return (NMMapBranch)b.ObjectInChildrenAtIndex(i); }

		/// <summary>
		/// Clears the selection first, so only the given branches end up selected.
		/// </summary>
		static void Select(NMMap map, params NMMapBranch[] branches)
		{
			map.RemoveAllSelectedGraphics();
			foreach (NMMapBranch b in branches) b.EnclosedTextArea().TryToSelect();
		}

		/// <summary>What the public calls show of a document, one line per object.</summary>
		static string Dump(NMMapsDoc doc)
		{
			var s = new StringBuilder();
			foreach (NMMap m in doc.Maps()) {
				// Each map prints its derived spacing, then its link lines as text, width and
				// colour mode, then its branches indented two spaces per level.
				s.AppendLine("map " + m.DerivedFirstLevelSpacing() + " links " + string.Join(",", m.LinkLines().Cast<NMLinkLine>().Select(l =>
					l.Branch().EnclosedTextArea().Text().String() + " " + l.StrokeWidth() + " " + l.ColorMode())));
				Dump(m.Root(), "", s);
			}
			return s.ToString();
		}

		static void Dump(NMMapBranch b, string indent, StringBuilder s)
		{
			s.AppendLine(indent + b.EnclosedTextArea().Text().String() + " type " + b.BranchType() + " prio " + b.Priority()
				+ " fill " + ((Color)b.MainGraphic().InheritedFillColor()).ToArgb() + " box " + b.CheckBoxState()
				+ " notes " + string.Join(",", b.AttachedTextArray().Cast<NMAttachedText>().Select(t => t.Category() + "=" + t.Text().String())));
			foreach (NMMapBranch c in b.Children()) Dump(c, indent + "  ", s);
		}

		[Fact]
		public void EditsUndoAndRedo()
		{
			NMMapsDoc doc = NewDocument(2);
			NMMap map = (NMMap)doc.ObjectInMapsAtIndex(0), second = (NMMap)doc.ObjectInMapsAtIndex(1);
			NSUndoManager undo = doc.UndoManager();
			var states = new List<string> { Dump(doc) };
			// Each call is one undo step.
			Action<Action> Do = call => { call(); Assert.True(undo.CanUndo()); states.Add(Dump(doc)); };

			Select(map, map.Root());
			// The new child becomes the selection, so the sibling below is created next to a.
			Do(() => map.PublicCreateChildrenOfTypeCustomBranchName((int)GRAPHIC_CLASS.GC_Rectangle, "a"));
			NMMapBranch a = Child(map.Root(), 0);
			Assert.Same(a, map.SelectedBranches().ObjectAtIndex(0));
			Do(() => map.PublicCreateSiblingsOfTypeCustomBranchName((int)GRAPHIC_CLASS.GC_Oval, "b"));
			NMMapBranch b = Child(map.Root(), 1);
			Assert.Equal((int)GRAPHIC_CLASS.GC_Oval, b.BranchType());
			Select(map, a, b);
			// With a and b selected, each gets a default child.
			Do(() => map.PublicCreateDefaultChildren());
			Assert.Same(b, Child(b, 0).Parent());

			// Inheritance is turned off first, so the fill set next is a's own.
			Do(() => a.MainGraphic().PublicSetInheritsFill(false));
			Do(() => a.MainGraphic().PublicSetFillColor((NSColor)Color.Red));
			// A child inherits the colour its parent shows.
			Assert.Equal(Color.Red.ToArgb(), ((Color)Child(a, 0).MainGraphic().InheritedFillColor()).ToArgb());
			Do(() => a.PublicSetShowCheckbox(true));
			Do(() => map.PublicSetAutomaticCheckboxesForceLocal(true, 1));
			Do(() => Child(a, 0).PublicSetShowCheckbox(true));
			Do(() => Child(a, 0).PublicSetCheckBoxState(1));
			// With automatic checkboxes on, a's only child being checked makes a's state 1.
			Assert.Equal(1, a.CheckBoxState());
			Do(() => b.PublicSetPriority(3));
			var note = new NMAttachedText().InitWithCategoryAndUndoManager("Notes", b.UndoManager());
			note.SetText(new NSAttributedString().InitWithString("text"));
			Do(() => b.InsertObjectInAttachedTextArrayAtIndex(note, 0));

			NMLinkLine link = null;
			// The link is assigned inside the lambda so it can be selected for the width and
			// colour steps.
			Do(() => link = map.PublicCreateLinkLineFromBranchToBranch(a, b));
			link.TryToSelect();
			Do(() => map.PublicSetSelectedLinkLineWidth(5));
			Do(() => map.PublicSetSelectedLinkLineColorModeTo((int)NMLinkLine.NM_COLOR_MODE.END_BRANCH));
			// END_BRANCH mode makes the link take b's stroke colour.
			Assert.Equal(((Color)b.MainGraphic().InheritedStrokeColor()).ToArgb(), ((Color)link.InheritedStrokeColor()).ToArgb());
			Do(() => doc.PublicMoveMapFromIndexToIndex(0, 1));
			Assert.Same(map, doc.ObjectInMapsAtIndex(1));
			Select(map, b);
			Do(() => map.PublicDeleteSelectedBranches());
			// Deleting b also removes the link ending on it, which leaves one child and no links.
			Assert.Equal(1u, map.Root().CountOfChildren());
			Assert.Equal(0u, map.LinkLines().Count());

			// Undo walks back one state at a time, each dump matching the one recorded before that
			// step; redo then replays forward. The last redo moves the map again, so second is
			// back at index 0.
			for (int i = states.Count - 1; i > 0; i--) {
				undo.Undo();
				Assert.Equal(states[i - 1], Dump(doc));
			}
			Assert.False(undo.CanUndo());
			for (int i = 1; i < states.Count; i++) {
				undo.Redo();
				Assert.Equal(states[i], Dump(doc));
			}
			Assert.Same(second, doc.ObjectInMapsAtIndex(0));
		}

		[Fact]
		public void SavedDocumentLoadsBackTheSame()
		{
			NMMapsDoc doc = NewDocument(2);
			// The second map is used, so map order also has to survive the round trip.
			NMMap map = (NMMap)doc.ObjectInMapsAtIndex(1);
			Select(map, map.Root());
			map.PublicCreateDefaultChildren();
			NMMapBranch a = Child(map.Root(), 0);
			// Leading and trailing spaces and the newline must survive saving.
			a.EnclosedTextArea().SetText(new NSAttributedString().InitWithString(" a\nb "));
			a.EnclosedTextArea().PublicSetFont(NSFont.cls_FontWithNameSize("Serif", 14));
			a.PublicSetStartDate((NSCalendarDate)new NSCalendarDate().InitWithTimeIntervalSince1970(1e9));
			a.PublicSetBoundaryLineColor(Color.Blue);
			a.InsertObjectInAttachedTextArrayAtIndex(new NMAttachedText().InitWithCategoryAndUndoManager("Notes", null), 0);
			a.PublicSetEnclosedImageFromDataWithTypeOfSize(PngData(), "png", new NSSize(2, 2));
			map.PublicSetOutlineFormatSettingsForceLocal((NSArray)NSArray.cls_ArrayWithObject(new NSString("Upper case alpha")), 1);
			map.PublicCreateLinkLineFromBranchToBranch(map.Root(), a);
			// The comments text holds XML special characters that must be escaped and read back.
			doc.PublicSetDocumentMetaDataWithCreatorOrganizationKeywordsComments("me", "org", new NSMutableArray(), "<&>");
			doc.InsertObjectInResourcesAtIndex(new NMResource().InitWithResourceNameUndoManager("Res", doc.UndoManager()), 0);

			string f1 = Path.GetTempFileName(), f2 = Path.GetTempFileName();
			try {
				Assert.Equal(NMFileIOSaveCode.SAVE_SUCCESSFUL, doc.SaveToFile(f1));
				NMFileIOLoadCode code;
				NMMapsDoc back = NMMapsDoc.LoadFromFile(f1, out code);
				Assert.Equal(NMFileIOLoadCode.LOAD_SUCCESSFUL, code);
				Assert.Equal(Dump(doc), Dump(back));
				NMMapBranch a2 = Child(((NMMap)back.ObjectInMapsAtIndex(1)).Root(), 0);
				Assert.Equal(" a\nb ", a2.EnclosedTextArea().Text().String().ToString());
				// The image bytes are stored in the document's cached data, keyed by the image's
				// file name.
				Assert.Equal(PngData().GetBytes(), ((NSData)back.ObjectForKeyInCachedData(a2.EnclosedImage().ImageFilename())).GetBytes());
				Assert.Equal(f1, back.Filename().ToString());
				// Written again, the loaded document gives the same file but for the save stamp.
				Assert.Equal(NMFileIOSaveCode.SAVE_SUCCESSFUL, back.SaveToFile(f2));
				// Lines holding LastSaveDate or RevisionNumber change on each save, so they are
				// blanked before the files are compared.
				Func<string, string> body = f => Regex.Replace(File.ReadAllText(f), ".*\"(LastSaveDate|RevisionNumber)\".*", "");
				Assert.Equal(body(f1), body(f2));

				Assert.Null(NMMapsDoc.LoadFromFile(f1 + ".missing", out code));
				Assert.Equal(NMFileIOLoadCode.LOAD_COULDNT_READ_FILE, code);
				// A root element with version 0 is read as the wrong version, not as unreadable.
				File.WriteAllText(f2, "<NMMapsDoc version=\"0\"/>");
				Assert.Null(NMMapsDoc.LoadFromFile(f2, out code));
				Assert.Equal(NMFileIOLoadCode.LOAD_FILE_WRONG_VERSION, code);
				// XML that is no map document can't be read, as text can't.
				File.WriteAllText(f2, "<plants><plant/></plants>");
				Assert.Null(NMMapsDoc.LoadFromFile(f2, out code));
				Assert.Equal(NMFileIOLoadCode.LOAD_COULDNT_READ_FILE, code);
			} finally {
				File.Delete(f1);
				File.Delete(f2);
			}
		}

		static NSData PngData()
		{
			using (var bmp = new Bitmap(4, 4))
			using (var s = new MemoryStream()) {
				bmp.Save(s, System.Drawing.Imaging.ImageFormat.Png);
				return new NSData(s.ToArray());
			}
		}

		/// <summary>
		/// The values are in order 0, 1, 2, matching how a display option reads as an int.
		/// </summary>
		enum Tri { False, True, Inherit }

		[Fact]
		public void MapSettingFollowsDocumentThenPreference()
		{
			NMMapsDoc doc = NewDocument(1);
			NMMap map = (NMMap)doc.ObjectInMapsAtIndex(0);
			// The preference is restored in finally because it persists beyond the test.
			int pref = NMPreferences.cls_BranchSpacingFirstLevel();
			try {
				NMPreferences.cls_SetBranchSpacingFirstLevel(pref + 7);
				// A restart reads the preferences anew from the user's settings store.
				typeof(NMPreferences).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				// Neither the document nor the map sets spacing, so the map follows the
				// preference.
				Assert.Equal(pref + 7, map.DerivedFirstLevelSpacing());
				doc.PublicSetFirstLevelSpacing(55);
				Assert.Equal(55, map.DerivedFirstLevelSpacing());
				// After the document sets 55, the map's own value stays at or below 0, meaning
				// unset.
				Assert.True(map.FirstLevelSpacing() <= 0);
				// Force-local 1 gives the map its own 12.
				map.PublicSetFirstLevelSpacingForceLocalCommitting(12, 1, true);
				Assert.Equal(12, map.DerivedFirstLevelSpacing());
				// Force-local -1 drops the map's own value, so it follows the document's 55 again;
				// undoing that restores the own 12.
				map.PublicSetFirstLevelSpacingForceLocalCommitting(doc.FirstLevelSpacing(), -1, true);
				Assert.Equal(55, map.DerivedFirstLevelSpacing());
				doc.UndoManager().Undo();
				Assert.Equal(12, map.FirstLevelSpacing());
			} finally {
				NMPreferences.cls_SetBranchSpacingFirstLevel(pref);
			}

			// A display option reads as the value in effect and as 0/1/2 (2 = as the document).
			bool hidden = map.HideAllCheckboxes();
			Assert.Equal(Tri.Inherit, (Tri)map.HideAllCheckboxes());
			// Setting the opposite value with force-local 1 makes the map's own value read as
			// False or True instead of Inherit.
			map.HideAllCheckboxes(!hidden, 1);
			Assert.Equal(!hidden, (bool)map.HideAllCheckboxes());
			Assert.Equal(hidden ? Tri.False : Tri.True, (Tri)map.HideAllCheckboxes());
		}

		[Fact]
		public void ChangesPostTheirObject()
		{
			NMMapsDoc doc = NewDocument(1);
			NMMap map = (NMMap)doc.ObjectInMapsAtIndex(0);
			NMMapBranch root = map.Root();
			var seen = new List<Tuple<string, id>>();
			// Only notifications whose object is one of these four are recorded, in the order they
			// were posted.
			var mine = new id[] { doc, map, root, root.EnclosedTextArea() };
			NSCallback listen = n => { if (mine.Contains(n.Object())) seen.Add(Tuple.Create(n.Name().ToString(), n.Object())); };
			NSNotificationCenter.cls_DefaultCenter().Notification += listen;
			try {
				root.EnclosedTextArea().TryToSelect();
				map.PublicSetLayoutAssistanceModeForceLocal((int)LAYOUT.LAYOUT_CONTROLLED, 1);
				doc.PublicSetRepelDistance(3);
				root.PublicSetBoundaryMarginIsCommitting(4, true);
				root.EnclosedTextArea().SetText(new NSAttributedString().InitWithString("x"));
				doc.SetMDGraphicClassIdentifier((int)GRAPHIC_CLASS.G_OVALGRAPHIC);
				// Setting the default branch type posts once and its undo posts again, so that
				// notification appears twice at the end.
				doc.UndoManager().Undo();
			} finally {
				NSNotificationCenter.cls_DefaultCenter().Notification -= listen;
			}
			Assert.Equal(new[] {
				Tuple.Create("SelectedGraphicsChangedNotification", (id)map),
				Tuple.Create("LayoutAssistanceModeChangedNotification", (id)map),
				Tuple.Create("RepelDistanceChangedNotification", (id)doc),
				Tuple.Create("SetBoundaryMarginNotification", (id)root),
				Tuple.Create("GraphicNeedsRedrawNotification", (id)root.EnclosedTextArea()),
				Tuple.Create("UpdateMapTabsNotification", (id)map),
				Tuple.Create("DefaultBranchTypeChangedNotification", (id)doc),
				Tuple.Create("DefaultBranchTypeChangedNotification", (id)doc) }, seen);
		}
	}
}
