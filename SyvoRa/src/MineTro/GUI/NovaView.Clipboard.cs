/*
 * Copy puts the top-level selected branches on the clipboard in two forms. One is the XML document
 * built by BranchesXml, under BranchFormat. The other is a tab-indented outline as text. Paste
 * picks a path from the mode and what the clipboard holds: PasteBranches reads that XML back and
 * adds the copies beside the target, PasteText turns indented lines into a branch tree, and
 * PasteAttached adds a picture or text graphic to a branch. The target is the first selected
 * branch, or the root when nothing is selected. Each paste changes the model inside map.Group and
 * then selects what it added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.Datas.XmlPasteboard;

namespace MineTro.GUI
{
    /// <summary>Cut, copy and paste of branches (with subtrees, attachments, pictures and the
    /// link lines among them, in the document file format), of plain text as branches, and of
    /// pictures and text as attached graphics. While editing, they act on the edited text.</summary>
    public partial class NovaView
    {
        /// <summary>
        /// Name of the clipboard format under which Copy stores the BranchesXml document; CanPaste
        /// and Paste look for the same name.
        /// </summary>
        internal const string BranchFormat = "MineTro.Datas.NMMapBranches";

        /// <summary>
        /// Keeps the selection order but drops any branch lying inside another selected branch's
        /// subtree, so each subtree is copied once. For example, selecting A and its grandchild C
        /// yields just A.
        /// </summary>
        List<NMMapBranch> SelectedTops()
        {
            var sel = map.SelectedBranches().Cast<NMMapBranch>().ToList();
            return sel.Where(b => !sel.Any(o => o != b && o.Subtree().Contains(b))).ToList();
        }

        public bool CanCopy()
        {
            if (IsEditing) return editor.SelectionLength > 0;
            return map != null && map.SelectedBranches().Count() > 0;
        }

        public bool CanPaste(PasteMode mode)
        {
            if (map == null || ReadOnly) return false;
            // While editing, only text can be pasted, and it goes into the editor; the
            // attached-graphics mode is refused there.
            if (IsEditing) return mode != PasteMode.ATTACHED_GRAPHICS && Clipboard.ContainsText();
            switch (mode)
            {
                case PasteMode.PLAIN_TEXT: return Clipboard.ContainsText();
                case PasteMode.ATTACHED_GRAPHICS: return Clipboard.ContainsImage() || Clipboard.ContainsText();
                // A normal paste accepts any of the three kinds; Paste then prefers branch data,
                // then text when there is no picture, then the picture.
                default: return Clipboard.ContainsData(BranchFormat) || Clipboard.ContainsText() || Clipboard.ContainsImage();
            }
        }

        public void Copy()
        {
            if (IsEditing) { editor.Copy(); return; }
            if (!CanCopy()) return;
            var tops = SelectedTops();
            DataObject d = new DataObject();
            d.SetData(BranchFormat, BranchesXml(map, tops));
            var text = new StringBuilder();
            // Each top branch and its descendants give one line per branch, indented one tab per
            // depth, which is the shape PasteText reads back into a tree.
            foreach (NMMapBranch b in tops) Outline(b, "", text);
            d.SetText(text.ToString());
            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(d, true);
        }

        static void Outline(NMMapBranch b, string indent, StringBuilder s)
        {
            // Line breaks inside a branch's text become spaces so that one branch stays on one
            // outline line; otherwise the extra lines would come back as separate branches.
            s.Append(indent).AppendLine(NMHelper.GetText(b).Replace("\n", " "));
            foreach (NMMapBranch c in b.Children()) Outline(c, indent + "\t", s);
        }

        public void Cut()
        {
            if (IsEditing) { editor.Cut(); return; }
            if (ReadOnly || !CanCopy()) return;
            // Cut is Copy followed by deleting the selected branches, and is refused in read-only
            // mode before anything is copied.
            Copy();
            map.PublicDeleteSelectedBranches();
        }

        public void Paste() { Paste(PasteMode.NORMAL); }

        public void Paste(PasteMode mode)
        {
            if (!CanPaste(mode)) return;
            if (IsEditing)
            {
                if (mode == PasteMode.PLAIN_TEXT) editor.ReplaceSelection(Clipboard.GetText()); else editor.Paste();
                return;
            }
            NMMapBranch parent = map.SelectedBranches().Cast<NMMapBranch>().FirstOrDefault() ?? map.Root();
            // Branch data wins only in NORMAL mode. PLAIN_TEXT always pastes text. A normal paste
            // of a picture, or any ATTACHED_GRAPHICS paste, goes to PasteAttached with a null
            // image when only text is present.
            if (mode == PasteMode.NORMAL && Clipboard.ContainsData(BranchFormat))
                PasteBranches(parent, (string)Clipboard.GetData(BranchFormat));
            else if (mode == PasteMode.PLAIN_TEXT || mode == PasteMode.NORMAL && !Clipboard.ContainsImage())
                PasteText(parent, Clipboard.GetText());
            else
                PasteAttached(parent, Clipboard.ContainsImage() ? Clipboard.GetImage() : null, Clipboard.GetText());
            // The layout is brought up to date first so that the new selection has frames to
            // scroll to.
            EnsureLayout();
            ScrollSelectionToVisible();
        }

        /// <summary>The branches with their subtrees as a document holding one map whose root
        /// holds copies of them.</summary>
        internal static string BranchesXml(NMMap map, List<NMMapBranch> tops)
        {
            var tmp = new NMMapsDoc();
            // Writing the whole map and reading it back into a scratch document yields copies of
            // every branch; orig and dup list the two subtrees in the same order, which the index
            // lookup below relies on.
            NMMap copy = NMXmlArchiver.ReadMap(NMXmlArchiver.WriteMap(map), tmp);
            var orig = map.Root().Subtree().ToList();
            var dup = copy.Root().Subtree().ToList();
            var holder = new NMMap { doc = tmp };
            // A holder root of type 1 with empty text only carries the copies; PasteBranches takes
            // its children as the pasted branches.
            holder.Attach(NMMapBranch.Make(1, ""), null, 0);
            foreach (NMMapBranch b in tops)
            {
                NMMapBranch c = dup[orig.IndexOf(b)];
                // Each copy is detached from its copied parent before it hangs under the holder
                // root.
                if (c.parent != null) c.parent.children.Remove(c);
                holder.Attach(c, holder.root, holder.root.children.Count);
            }
            var inside = new HashSet<NMMapBranch>(holder.root.Subtree());
            // Only link lines whose both ends lie inside the copied subtrees are kept.
            holder.links.AddRange(copy.links.Where(l => inside.Contains(l.branch) && inside.Contains(l.end)));
            tmp.maps.Add(holder);
            foreach (NMGraphic g in inside.SelectMany(b => b.Graphics()))
            {
                // Picture data is carried by file name into the scratch cache, so a paste into
                // another document can restore it.
                NSData data = g.ImageFilename() == null ? null : map.Document().ObjectForKeyInCachedData(g.ImageFilename()) as NSData;
                if (data != null) tmp.cache[g.ImageFilename()] = data;
            }
            return NMXmlArchiver.WriteDocument(tmp).ToString();
        }

        /// <summary>Adds the copied branches as children of parent, with their pictures and the
        /// link lines among them, as one undoable change, and selects them.</summary>
        internal void PasteBranches(NMMapBranch parent, string xml)
        {
            NMMapsDoc tmp = NMXmlArchiver.ReadDocument(XElement.Parse(xml));
            NMMap clip = tmp.maps[0];
            var kids = clip.root.children.ToList();
            if (kids.Count == 0) return;
            // f is the target's frame and k the union of the pasted top branches' frames.
            RectangleF f = parent.MainGraphic().Frame, k = kids.Select(b => b.MainGraphic().Frame).Aggregate(RectangleF.Union);
            // Worked example: parent X=100, W=80, Y=50, H=20 (right 180, middle 60), spacing 40,
            // and k X=300, Y=200, H=40 (middle 220) give dx=180+40-300=-80 and dy=60-220=-160.
            // Every subtree shifts by the same amount, so their placement relative to each other
            // stays.
            float dx = f.Right + map.DerivedFirstLevelSpacing() - k.X, dy = f.Y + f.Height / 2 - (k.Y + k.Height / 2);
            map.Group("Paste", () => {
                // Pictures are added only under keys the target document lacks, so data already
                // stored under the same name is kept.
                foreach (var c in tmp.cache) if (map.Document().ObjectForKeyInCachedData(c.Key) == null) map.Document().SetObjectInCachedDataForKey(c.Value, c.Key);
                foreach (NMMapBranch b in kids)
                {
                    MoveSubtree(b, dx, dy);
                    map.AddBranch(b, parent, parent.children.Count);
                }
                foreach (NMLinkLine l in clip.links)
                {
                    // The clip's link ends are the same branch objects now added to this map, so
                    // each line is recreated between them and then gets the old line's values.
                    NMLinkLine n = map.PublicCreateLinkLineFromBranchToBranch(l.branch, l.end);
                    foreach (var v in l.Values) n.Values[v.Key] = v.Value;
                }
                Arrange(kids);
            });
            Select(kids.Select(MapLayout.Handle).ToArray());
        }

        /// <summary>Places new branches as the model places added ones.</summary>
        void Arrange(List<NMMapBranch> added)
        {
            // In Free layout assistance the branches stay where they were placed; otherwise the
            // tight auto layout arranges only the moved subtrees.
            if (map.DerivedLayoutAssistanceMode() != (int)LayoutAssistanceMode.Free)
                map.PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(NMObject.Array(added), false);
        }

        /// <summary>One branch per non-empty line; a line indented deeper than the one before
        /// becomes its child.</summary>
        internal void PasteText(NMMapBranch parent, string text)
        {
            // Carriage returns are removed and blank or whitespace-only lines are dropped; null or
            // empty text pastes nothing.
            var lines = (text ?? "").Replace("\r", "").Split('\n').Where(l => l.Trim().Length > 0).ToList();
            if (lines.Count == 0) return;
            var added = new List<NMMapBranch>();
            // A stack of (indent, branch) pairs starts with the target at indent -1, so every line
            // can at least hang under it.
            var stack = new List<KeyValuePair<int, NMMapBranch>> { new KeyValuePair<int, NMMapBranch>(-1, parent) };
            int type = map.Document().GraphicClassIdentifier();
            map.Group("Paste", () => {
                foreach (string line in lines)
                {
                    // Spaces and tabs each count as one indent step. For "A", "\tB", "\t\tC",
                    // "\tD": A (0) goes under the target, B (1) under A, C (2) under B, and D (1)
                    // pops C and B and so goes under A.
                    int indent = line.Length - line.TrimStart(' ', '\t').Length;
                    while (stack.Count > 1 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
                    NMMapBranch p = stack[stack.Count - 1].Value, b = NMMapBranch.Make(type, line.Trim());
                    RectangleF pf = p.MainGraphic().Frame;
                    // A provisional spot to the right of and below the parent, 40 further down for
                    // each existing child; Arrange may move it afterwards.
                    MoveSubtree(b, pf.Right + map.DerivedFirstLevelSpacing(), pf.Bottom + map.DerivedInterChildSpacing() + 40 * p.children.Count);
                    map.AddBranch(b, p, p.children.Count);
                    // Only lines that land directly under the target are arranged and selected.
                    if (p == parent) added.Add(b);
                    stack.Add(new KeyValuePair<int, NMMapBranch>(indent, b));
                }
                Arrange(added);
            });
            Select(added.Select(MapLayout.Handle).ToArray());
        }

        /// <summary>Attaches a picture (or else the text, as a text graphic) to the branch.</summary>
        void PasteAttached(NMMapBranch branch, Image image, string text)
        {
            NMGraphic g = NMGraphic.Create(image != null ? (int)GRAPHIC_CLASS.G_IMAGEGRAPHIC : (int)GRAPHIC_CLASS.G_TEXTGRAPHIC);
            SizeF size;
            if (image != null)
            {
                // A fresh GUID in "N" form gives each pasted picture its own file name, so pastes
                // do not overwrite each other in the cache.
                g.Values["ImageFilename"] = new NSString(string.Format("Images/Attached{0}/Pasted.png", Guid.NewGuid().ToString("N")));
                size = ImageUtil.GetPointSize(image);
            }
            else
            {
                g.Values["Text"] = new NSAttributedString().InitWithString(text ?? "");
                // Text is measured with a wrap width of 200 to size the new graphic.
                using (Font f = MapLayout.FontOf((NMTextArea)g)) size = MapLayout.MeasureText(text ?? "", f, 200);
            }
            RectangleF bf = branch.MainGraphic().Frame;
            // The graphic starts 20 right of and 10 below the branch's frame.
            g.Frame = new RectangleF(bf.Right + 20, bf.Bottom + 10, size.Width, size.Height);
            map.Group("Paste", () => {
                if (image != null) map.Document().SetObjectInCachedDataForKey(image.GetNSData(), g.ImageFilename());
                // The graphic is appended to the branch's linked list; the callback sets its
                // branch when added and clears it when removed.
                branch.ListInsert(branch.linked, branch.linked.Count, g, "GraphicNeedsRedraw", (x, on) => x.branch = on ? branch : null);
            });
            Select(g);
        }
    }
}
