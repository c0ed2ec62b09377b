/*
 * Represents one searchable text on a map branch (its enclosed text, one linked text graphic, one
 * attached note or its screenplay) as a find target, and moves a find/replace session from one
 * such text to the next. Next walks a branch's texts in a fixed order, then calls NextBranch to
 * move depth-first through the map tree and, depending on the flag, on to other maps or document
 * forms. Has and ReplaceAll work on a document built from the stored text. ShowFind and Replace
 * need the text open in an editor, which Show arranges. Register hooks form and text window events
 * so FindTarget.CurrentTarget follows the user's selection or editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.Dialogs;
using MineTro.GUI.ScreenWriter;
using MineTro.GUI.Text;
using SyvoRa.Panels;
using SyvoRa.Windows;
using ZendeRel.Text;

namespace SyvoRa
{
	/// <summary>
	/// Identity is the context, branch, kind and index; navigation builds a fresh instance for each
	/// step instead of changing this one.
	/// </summary>
	public class AppFindTarget2 : IFindTarget
	{
		/// <summary>
		/// Going forward, Next visits a branch's texts in the order these members are declared.
		/// </summary>
		public enum CurrentType
		{
			EnclosedText,
			AttachedTextGraphic,
			BranchNote,
			Screenwriter

		}

		IUIContext form;
		NMMapBranch branch;
		CurrentType currentSubTargetType;
		/// <summary>
		/// Position in the branch's linked graphics for AttachedTextGraphic, or in its attached
		/// texts for BranchNote; the other kinds are created with 0.
		/// </summary>
		int index;
		public AppFindTarget2(IUIContext docForm, NMMapBranch br, CurrentType ct, int anIndex)
		{
			form = docForm;
			branch = br;
			currentSubTargetType = ct;
			index = anIndex;
		}

		/// <summary>
		/// Two targets are equal when all four fields match, so a target rebuilt for the same text
		/// compares equal to an earlier one.
		/// </summary>
		public override bool Equals(object obj)
		{
			AppFindTarget2 aft = obj as AppFindTarget2;
			if (aft == null)
				return false;
			return index == aft.index
				&& currentSubTargetType == aft.currentSubTargetType
				&& object.Equals(form, aft.form)
					&& object.Equals(branch, aft.branch);
		}

		public override int GetHashCode()
		{
			// Combines the same four fields that Equals compares.
			return (int)currentSubTargetType ^ index ^ branch.GetHashCode() ^ form.GetHashCode();
		}

		/// <summary>
		/// Returns null instead of throwing when the index is outside the branch's current linked
		/// graphics; the cast expects the graphic at that index to be a text area, as Next and
		/// SetTarget choose it.
		/// </summary>
		private NMTextArea GetTextArea()
		{
			switch (currentSubTargetType)
			{
				case CurrentType.EnclosedText:
					return branch.EnclosedTextArea();
				case CurrentType.AttachedTextGraphic:
					if (index < 0 || index >= branch.LinkedGraphics().Count())
						return null;
					return (NMTextArea)branch.LinkedGraphics().ObjectAtIndex((uint)index);
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns null for a non-note kind or an index outside the branch's attached texts.
		/// </summary>
		private NMAttachedText GetNote()
		{
			switch (currentSubTargetType)
			{
				case CurrentType.BranchNote:
					if (index < 0 || index >= branch.AttachedTextArray().Count())
						return null;
					return (NMAttachedText)branch.AttachedTextArray().ObjectAtIndex((uint)index);
				default:
					return null;
			}
		}

		/// <summary>
		/// Both text-area kinds read through GetTextArea and notes through GetNote, so an
		/// out-of-range index yields null here; Screenwriter has no attributed string.
		/// </summary>
		private NSAttributedString GetAttributedString()
		{
			switch (currentSubTargetType)
			{

				case CurrentType.EnclosedText:
				case CurrentType.AttachedTextGraphic:
					NMTextArea ta = GetTextArea();
					if (ta == null)
						return null;
					return ta.Text();
				case CurrentType.BranchNote:
					NMAttachedText note = GetNote();
					if (note == null)
						return null;
					return note.Text();
				default:
					return null;
			}
		}

		/// <summary>
		/// Builds an editable document from the target's text: attributed strings go through
		/// NSStringDocument, and the screenplay is parsed from the branch's stored XML. Changes to
		/// this document reach the branch only when ReplaceAll writes them back.
		/// </summary>
		private global::ZendeRel.Text.Document GetDocument()
		{
			switch (currentSubTargetType)
			{
				case CurrentType.EnclosedText:
				case CurrentType.AttachedTextGraphic:
				case CurrentType.BranchNote:
					NSAttributedString attS = GetAttributedString();
					if (attS == null)
						return null;
					return NSStringDocument.GetDocument(attS);
				case CurrentType.Screenwriter:
					if (branch != null && branch.ScreenWriterText() != null)
						return SWUtility.FromXmlString(branch.ScreenWriterText().ToString());
					else
						return null;

				default:
					return null;
			}
		}

		/// <summary>
		/// Returns the editor only when it currently shows this exact text. For text areas the map
		/// view must be editing the same text area; for notes and screenplay the text window must
		/// show this branch with the matching text type and, for notes, the same attached text.
		/// Callers treat null as "not open".
		/// </summary>
		private TextView GetView()
		{
			if (form.IsDisposed)
				return null;
			switch (currentSubTargetType)
			{
				case CurrentType.EnclosedText:
				case CurrentType.AttachedTextGraphic:
					if (form.CurrentView == null || !form.CurrentView.IsEditing
						|| form.CurrentView.EditingText != GetTextArea())
						return null;
					return form.CurrentView.EditingTextView;
				case CurrentType.BranchNote:
					if (form.TextWindow.GetValidForm().TextType != TextType.Notes
						|| form.TextWindow.GetValidForm().CurrentBranch != branch
							|| form.TextWindow.GetValidForm().GetAttachedText() != GetNote())
						return null;
					return form.TextWindow.GetValidForm().TextView;
				case CurrentType.Screenwriter:
					if (form.TextWindow.GetValidForm().TextType != TextType.ScreenWriter
						|| form.TextWindow.GetValidForm().CurrentBranch != branch)
						return null;
					return form.TextWindow.GetValidForm().TextView;
					default:
					return null;
			}
			
		}

		/// <summary>
		/// Makes this target's text visible and editable: switches the document to the branch's
		/// map, selects the graphic that owns the text, then starts in-place editing or opens the
		/// text window on the note or screenplay. It then becomes the current find target, and
		/// GetView can return its editor.
		/// </summary>
		private void Show()
		{
			if (form.IsDisposed)
				return;

			var map = branch.Map();
			var doc = map.Document();
			doc.PublicSetCurrentMap((int)doc.Maps().IndexOfObject(map));

			NMGraphic g = null;
			switch (currentSubTargetType)
			{

				case CurrentType.EnclosedText:
					g = branch.EnclosedTextArea();
					break;
				case CurrentType.AttachedTextGraphic:
					g = (NMGraphic)branch.LinkedGraphics().ObjectAtIndex((uint)index);
					break;
				case CurrentType.BranchNote:
				case CurrentType.Screenwriter:
					// Notes and the screenplay have no graphic of their own, so the branch's main
					// graphic is selected.
					g = branch.MainGraphic();
					break;
			}
			form.CurrentView.Select(new NMGraphic[] { g });
			switch (currentSubTargetType)
			{

				case CurrentType.EnclosedText:
				case CurrentType.AttachedTextGraphic:
					form.CurrentView.StartEditing();
					form.CurrentView.FindForm().Activate();
					break;
				case CurrentType.BranchNote:
					// Points the window at this branch and note index, switches it to notes and
					// shows it, so GetView's checks on branch, text type and note all match
					// afterwards.
					form.TextWindow.GetValidForm().SetCurrentBranch(branch);
					form.TextWindow.GetValidForm().SetAttachedTextIndex(index);
					form.TextWindow.GetValidForm().TextType = TextType.Notes;
					form.TextWindow.Visible = true;
					((Form)form.TextWindow.GetValidForm()).Activate();
					break;
				case CurrentType.Screenwriter:
					form.TextWindow.GetValidForm().SetCurrentBranch(branch);
					form.TextWindow.GetValidForm().TextType = TextType.ScreenWriter;
					form.TextWindow.Visible = true;
					((Form)form.TextWindow.GetValidForm()).Activate();
					break;
			}
			FindTarget.CurrentTarget = this;

		}

		/// <summary>
		/// Moves br one step in depth-first pre-order, or its reverse when going backward, through
		/// the map tree, and updates df when the walk moves to another document form. At the end of
		/// a map the flag decides: FindAllBranches wraps within the map, FindAllOpenMaps goes to
		/// the adjacent map and wraps within the document, and FindAllMaps may move to another
		/// form. Any other flag leaves br at the map's root.
		/// </summary>
		public static void NextBranch(FindTargetFlag ff, bool forward, ref IUIContext df, ref NMMapBranch br)
		{
			if (forward)
			{
				var count = br.CountOfChildren();
				// A branch with children steps into its first child.
				if (count > 0)
				{
					br = (NMMapBranch)br.Children().ObjectAtIndex(0);
					return;
				}
				// Otherwise climbs: at each level the next sibling is taken if there is one, else
				// br becomes the parent and the search repeats. Leaving the loop means br is the
				// root, as when starting from the last leaf of the map.
				for (NMMapBranch parent = br.Parent(); parent != null; parent = br.Parent())
				{
					var pc = parent.Children();
					count = pc.Count();
					uint index = pc.IndexOfObject(br);
					index++;
					if (index < count)
					{
						br = (NMMapBranch)pc.ObjectAtIndex(index);
						return;

					}
					else
					{
						br = parent;
					}
				}

				switch (ff)
				{
					case FindTargetFlag.FindAllOpenMaps:

						NMMap map = NextMap(forward, br);
						// Past the document's last map, wraps to its first.
						if (map == null)
							map = (NMMap)br.Map().Document().Maps().ObjectAtIndex(0u);
						br = map.Root();

						return;
					case FindTargetFlag.FindAllMaps:
						// The document's next map first, then the next document's first map.
						map = NextMap(forward, br);
						if (map == null)
						{
							df = NextContext(df, forward);
							map = (NMMap)df.GetMapsDocument().ObjectInMapsAtIndex(0);
						}
						br = map.Root();

						return;
					case FindTargetFlag.FindAllBranches:
						// Wraps to the start of the same map.
						br = br.Map().Root();
						return;
					default:
						return;

				}
			}
			// Backward, the previous branch is the deepest last descendant of the previous
			// sibling, or the parent for a first child. Example: root R with children A (child A1)
			// and B; from B this gives A1, from A1 it gives A, from A it gives R.
			var pp = br.Parent();
			while (pp != null)
			{
				int i = (int)pp.Children().IndexOfObject(br);
				i--;
				if (i < 0)
				{
					br = pp;
					return;
				}
				br = (NMMapBranch)pp.ObjectInChildrenAtIndex((uint)i);
				while (br.Children().Count() > 0)
				{
					int c = (int)br.Children().Count() - 1;
					br = (NMMapBranch)br.Children().ObjectAtIndex((uint)c);
				}
				return;
			}
			// Only reached when br is the root: the walk moves to the last branch of the map
			// chosen by the flag.
			NMMap prevMap = null;
			switch (ff)
			{
				case FindTargetFlag.FindAllOpenMaps:

					prevMap = NextMap(forward, br);
					if (prevMap == null)
						prevMap = (NMMap)br.Map().Document().Maps().ObjectAtIndex(br.Map().Document().CountOfMaps() - 1);
					break;
				case FindTargetFlag.FindAllMaps:
					prevMap = NextMap(forward, br);
					if (prevMap == null)
					{
						df = NextContext(df, forward);
						prevMap = (NMMap)df.GetMapsDocument().ObjectInMapsAtIndex(df.GetMapsDocument().CountOfMaps() - 1);
					}
					break;
				case FindTargetFlag.FindAllBranches:
					prevMap = br.Map();
					break;
				default:
					return;
			}
			// Descends through last children to the final branch in pre-order of that map.
			br = prevMap.Root();

			while (br.CountOfChildren() > 0)
			{
				int c = (int)br.Children().Count() - 1;
				br = (NMMapBranch)br.Children().ObjectAtIndex((uint)c);
			}
		}

		/// <summary>
		/// Returns the adjacent map of br's document in the given direction, or null at either end;
		/// callers choose how to wrap. Example: with 3 maps and br in map 2, forward gives i = 3 ≥
		/// n, so null.
		/// </summary>
		public static NMMap NextMap(bool forward, NMMapBranch br)
		{
			var doc = br.Map().Document();
			int n = (int)doc.CountOfMaps();
			int i = (int)doc.Maps().IndexOfObject(br.Map());
			i += (forward) ? 1 : -1;
			if (i < 0 || i >= n)
				return null;
			return (NMMap)doc.Maps().ObjectAtIndex((uint)i);
		}

		/// <summary>
		/// Lists the forms from Program.GetForms, finds ff's position, then scans forward or
		/// backward for a form with a document, wrapping around the list. With no such form, ff is
		/// returned. If ff is not listed, index stays -1: forward scans from the first form,
		/// backward goes straight to the scan from the end.
		/// </summary>
		public static IUIContext NextContext(IUIContext ff, bool forward)
		{
			List<DocumentForm> forms = new List<DocumentForm>();
			int index = -1;
			foreach (DocumentForm nf in Program.GetForms())
			{
				if (nf == ff)
					index = forms.Count;
				forms.Add(nf);
			}
			if (forward)
			{
				index++;
				while (index < forms.Count)
				{
					DocumentForm nf = forms[index];
					if (nf.Document != null)
						return nf;
					index++;
				}
				foreach (DocumentForm nf in forms)
				{
					if (nf.Document != null)
						return nf;
				}
			}
			else
			{
				// The post-decrement tests the old value, so the body reads index-1 and stops
				// after index 0.
				while (index-- > 0)
				{
					DocumentForm nf = forms[index];
					if (nf.Document != null)
						return nf;
				}
				index = forms.Count;
				while (index-- > 0)
				{
					var q = forms[index];
					if (q.Document != null)
						return q;
				}
			}
			return ff;
		}


		/// <summary>
		/// Checks the stored text without opening an editor, so ShowFind opens a target only when
		/// it holds a match. Returns false for a closed form, empty search text or an empty
		/// document.
		/// </summary>
		public bool Has(string text, NMFindOption option)
		{

			if (form.IsDisposed || string.IsNullOrEmpty(text))
				return false;
			global::ZendeRel.Text.Document doc = GetDocument();
			if (doc == null || doc.Length == 0)
				return false;
			FindOption fo = new FindOption();
			fo.MatchCase = ((option & NMFindOption.MatchCase) == NMFindOption.MatchCase);
			fo.WholeWord = ((option & NMFindOption.WholeWord) == NMFindOption.WholeWord);
			return doc.Text.Find(text, fo) > -1;

		}

		/// <summary>
		/// Replaces only the current editor selection, and only when it equals textOld. Case is
		/// ignored unless MatchCase is set, and whole-word is not checked. Nothing happens when the
		/// text isn't open.
		/// </summary>
		public void Replace(string textOld, string textNew, NMFindOption option)
		{

			if (string.IsNullOrEmpty(textOld))
				return;
			TextView tv = GetView();
			if (tv == null)
				return;
			// The third argument of string.Compare is ignoreCase, hence the negated MatchCase
			// test.
			if (string.Compare(tv.Selection().ToString(), textOld, ((option & NMFindOption.MatchCase) != NMFindOption.MatchCase)) == 0)
				tv.ReplaceSelection(textNew);
		}

		/// <summary>
		/// Replaces every match in a document built from the stored text, refreshes an open editor
		/// with it, then writes the result back to the text area, note or screenplay. This works
		/// whether or not the text is open.
		/// </summary>
		public void ReplaceAll(string textOld, string textNew, NMFindOption option)
		{

			if (string.IsNullOrEmpty(textOld))
				return;
			global::ZendeRel.Text.Document doc = GetDocument();
			if (doc == null)
				return;
			FindOption fo = new FindOption();
			fo.MatchCase = ((option & NMFindOption.MatchCase) == NMFindOption.MatchCase);
			fo.WholeWord = ((option & NMFindOption.WholeWord) == NMFindOption.WholeWord);
			// With looping off, Find returns -1 after the last match instead of wrapping back over
			// replaced text.
			fo.Loop = false;
			while ((fo.Start = doc.Text.Find(textOld, fo)) > -1)
			{
				doc.Replace(fo.Start, textOld.Length, textNew);
				// Searching resumes after the inserted text, so a replacement containing textOld
				// is not matched again. Example: replacing "a" with "aa" in "a b" leaves Start at
				// 2, past both new characters.
				fo.Start += string.IsNullOrEmpty(textNew) ? 0 : textNew.Length;
			}
			TextView tv = GetView();
			if (tv != null)
			{
				// The editor's previous selection offsets are reapplied after the new document is
				// swapped in.
				int start = tv.SelectionAnchor.Offset;
				int end = tv.SelectionLeading.Offset;
				tv.Document = doc;
				tv.Select(start, end-start);
			}
			switch (currentSubTargetType)
			{
				default:
					return;
				case CurrentType.EnclosedText:
				case CurrentType.AttachedTextGraphic:
				case CurrentType.BranchNote:
					var attS = NSStringDocument.GetAttributedString(doc);
					// GetTextArea is null for notes, so the BranchNote case reaches GetNote.
					if (GetTextArea() != null)
					{
						GetTextArea().SetText(attS);
						return;
					}
					else if (GetNote() != null)
					{
						GetNote().SetText(attS);
						return;
					}
					break;
				case CurrentType.Screenwriter:
					NSString s = new NSString(SWUtility.ToXmlString(doc));
					branch.SetScreenWriterText(s);
					break;
			}
		}

		/// <summary>
		/// Selects the next match in an editor and returns whether one was found. Show opens the
		/// target first only if it is not open and its stored text has a match. The search starts
		/// at the selection start going down, or at its end going up, and does not wrap.
		/// </summary>
		public bool ShowFind(string s, NMFindOption option)
		{


			if (string.IsNullOrEmpty(s))
				return false;

			TextView tv = GetView();
			bool shown = tv != null;
			if (tv == null)
			{
				if (!Has(s, option))
					return false;
				Show();
				tv = GetView();
			}
			if (tv == null)
				return false;
			tv.FindForm().Activate();

			FindOption fo = new FindOption();
			fo.MatchCase = ((option & NMFindOption.MatchCase) == NMFindOption.MatchCase);
			fo.WholeWord = ((option & NMFindOption.WholeWord) == NMFindOption.WholeWord);
			fo.Forward = ((option & NMFindOption.FindUp) != NMFindOption.FindUp);
			fo.Loop = false;
			fo.Start = fo.Forward ? tv.SelectionStart : tv.SelectionEnd;

			// When the selection of a text already shown holds the match, the start moves one
			// character so the same match is not found again. This check ignores case whatever
			// the options say.
			if (shown && tv.Selection().ToString().ToLower() == s.ToLower())
			{
				fo.Start += fo.Forward ? 1 : -1;
			}
			return tv.Find(s, fo, true) > -1;

		}

		/// <summary>
		/// Returns the target after this one: enclosed text, each linked graphic that is a text
		/// area, each attached note, the screenplay if non-empty, then the next branch's enclosed
		/// text. Backward runs the reverse and enters the previous branch at its screenplay. The
		/// goto chain passes each kind to the next with foundIndex set where the next scan starts.
		/// FindAllBranchSnippets keeps this target.
		/// </summary>
		public IFindTarget Next(FindTargetFlag ff, bool forward)
		{
			if (ff == FindTargetFlag.FindAllBranchSnippets)
				return this;
			int foundIndex = index;
			switch (currentSubTargetType)
			{
				case CurrentType.EnclosedText:
					if (!forward)
						goto default;
					{
						NSArray graphics = branch.LinkedGraphics();
						for (int i = 0, n = (int)graphics.Count(); i < n; i++)
						{
							NMTextArea w = graphics.ObjectAtIndex((uint)i) as NMTextArea;
							if (w != null)
								return new AppFindTarget2(form, branch, CurrentType.AttachedTextGraphic, i);
						}
						// With no text-area graphic, -1 lets the graphics case scan again from 0
						// without a hit, then the notes case increments it to 0.
						foundIndex = -1;
					}
					goto case CurrentType.AttachedTextGraphic;
				case CurrentType.AttachedTextGraphic:
					if (forward)
					{
						NSArray graphics = branch.LinkedGraphics();
						for (int i = foundIndex + 1, n = (int)graphics.Count(); i < n; i++)
						{
							NMTextArea w = graphics.ObjectAtIndex((uint)i) as NMTextArea;
							if (w != null)
								return new AppFindTarget2(form, branch, CurrentType.AttachedTextGraphic, i);
						}
						foundIndex = -1;
					}
					else
					{
						NSArray graphics = branch.LinkedGraphics();
						// The condition decrements first, so the scan starts at foundIndex-1; from
						// the notes case foundIndex is the graphics count, so every graphic is
						// scanned from the last.
						for (int i = foundIndex; i-- > 0; )
						{
							NMTextArea w = graphics.ObjectAtIndex((uint)i) as NMTextArea;
							if (w != null)
								return new AppFindTarget2(form, branch, CurrentType.AttachedTextGraphic, i);
						}
						// The enclosed text comes before the first text graphic.
						return new AppFindTarget2(form, branch, CurrentType.EnclosedText, 0);
					}
					goto case CurrentType.BranchNote;
				case CurrentType.BranchNote:
					{
						var noteArray = branch.AttachedTextArray();
						if (forward)
						{
							foundIndex++;
							if (foundIndex < noteArray.Count())
								return new AppFindTarget2(form, branch, CurrentType.BranchNote, foundIndex);
							var sw = branch.ScreenWriterText();
							if (sw != null && sw.Length() > 0)
								return new AppFindTarget2(form, branch, CurrentType.Screenwriter, 0);
							goto default;
						}
						foundIndex--;
						if (foundIndex > -1)
							return new AppFindTarget2(form, branch, CurrentType.BranchNote, foundIndex);
						foundIndex = (int)branch.LinkedGraphics().Count();
						goto case CurrentType.AttachedTextGraphic;
					}
				case CurrentType.Screenwriter:
					if (!forward)
					{
						// Backward from the screenplay starts at the last note: the count here,
						// decremented to count-1 in the BranchNote case.
						foundIndex = (int)branch.AttachedTextArray().Count();
						goto case CurrentType.BranchNote;
					}
					goto default;

				default:
					{
						NMMapBranch br = branch;
						IUIContext df = form;

						NextBranch(ff, forward, ref df, ref br);
						// Backward, the new branch is entered from its end, its screenplay.
						if (!forward)
							return new AppFindTarget2(df, br, CurrentType.Screenwriter, 0);
						return new AppFindTarget2(df, br, CurrentType.EnclosedText, 0);
					}
			}

		}

		/// <summary>
		/// Subscribes to the form's activation and selection changes and to the text window's
		/// activation and visibility, then sets the target from the form's current state.
		/// </summary>
		public static void Register(DocumentForm df2)
		{
			df2.Activated += df2_Activated;
			df2.TextWindow.Activated += TextCommand_Activated;
			df2.TextWindow.VisibleChanged += TextCommand_VisibleChanged;
			df2.SelectionChanged += df2_SelectionChanged;

			SetTarget(df2);

		}

		static void df2_SelectionChanged(object sender, EventArgs e)
		{
			SetTarget((DocumentForm)sender);
		}

		/// <summary>
		/// When the text window is hidden, the target returns to the owning form. Note and category
		/// handlers are attached while it is shown and detached when it is hidden; removal with a
		/// new delegate works because delegates to the same static method compare equal.
		/// </summary>
		static void TextCommand_VisibleChanged(object sender, EventArgs e)
		{
			HelperWindowCommand<NMTextWindow> w = (HelperWindowCommand<NMTextWindow>)sender;
			if (!w.Visible)
				SetTarget(w.Owner);
			if (w.Visible)
			{
				w.GetValidForm().CategoryChanged += new EventHandler(AppFindTarget2_CategoryChanged);
				w.GetValidForm().TextTypeChanged += new EventHandler(AppFindTarget2_TextTypeChanged);
			}
			else
			{
				w.GetValidForm().CategoryChanged -= new EventHandler(AppFindTarget2_CategoryChanged);
				w.GetValidForm().TextTypeChanged -= new EventHandler(AppFindTarget2_TextTypeChanged);
			}
		}

		/// <summary>
		/// Only a visible, focused text window changes the target.
		/// </summary>
		static void AppFindTarget2_TextTypeChanged(object sender, EventArgs e)
		{
			NMTextWindow tw = (NMTextWindow)sender;
			if (tw.Visible && tw.ContainsFocus)
			{
				SetTarget(tw);
			}
		}

		static void AppFindTarget2_CategoryChanged(object sender, EventArgs e)
		{
			NMTextWindow tw = (NMTextWindow)sender;
			if (tw.Visible && tw.ContainsFocus)
			{
				SetTarget(tw);
			}
		}

		static void TextCommand_Activated(object sender, EventArgs e)
		{
			SetTarget((HelperWindowCommand<NMTextWindow>)sender);
		}

		static void df2_Activated(object sender, EventArgs e)
		{
			SetTarget((DocumentForm)sender);
		}

		/// <summary>
		/// While a text area is being edited, targets that text area: the enclosed text, or a
		/// linked graphic by its index. Otherwise targets the enclosed text of the first selected
		/// branch, or of the map's root when nothing is selected. A null form or no current map
		/// clears the target.
		/// </summary>
		private static void SetTarget(DocumentForm df2)
		{
			if (df2 == null)
			{
				FindTarget.CurrentTarget = null;
				return;
			}
			NovaView nv = df2.CurrentView;

			NMMap map = df2.GetCurrentMap();
			if (map == null)
			{
				FindTarget.CurrentTarget = null;
				return;
			}

			if (nv.IsEditing)
			{
				NMTextArea ta = nv.EditingText;
				var br = ta.Branch();
				if (ta == br.EnclosedTextArea())
				{
					FindTarget.CurrentTarget = new AppFindTarget2(df2, br, CurrentType.EnclosedText, 0);
					return;
				}
				int index = (int)br.LinkedGraphics().IndexOfObject(ta);
				FindTarget.CurrentTarget = new AppFindTarget2(df2, br, CurrentType.AttachedTextGraphic, index);
				return;
			}

			var brs = map.SelectedBranches();
			NMMapBranch br2 = map.Root();
			if (brs != null && brs.Count() > 0)
				br2 = (NMMapBranch)brs.ObjectAtIndex(0);
			FindTarget.CurrentTarget = new AppFindTarget2(df2, br2, CurrentType.EnclosedText, 0);
		}

		private static void SetTarget(HelperWindowCommand<NMTextWindow> hw)
		{
			if (hw == null)
				return;

			SetTarget(hw.GetValidForm());
		}

		/// <summary>
		/// Any text type other than ScreenWriter is treated as notes, using the window's current
		/// attached-text index.
		/// </summary>
		private static void SetTarget(NMTextWindow tw)
		{
			switch (tw.TextType)
			{
				case TextType.ScreenWriter:
					FindTarget.CurrentTarget = new AppFindTarget2((DocumentForm)tw.Context, tw.CurrentBranch, CurrentType.Screenwriter, 0);
					break;
				case TextType.Notes:
				default:
					FindTarget.CurrentTarget = new AppFindTarget2((DocumentForm)tw.Context, tw.CurrentBranch, CurrentType.BranchNote, tw.GetAttachedTextIndex());
					break;
			}
		}
	}
}
