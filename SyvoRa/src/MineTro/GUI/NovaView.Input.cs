/*
 * Mouse input is handled in three stages that share state in fields. OnMouseDown chooses a gesture
 * from the view mode and what lies under the pointer, then records the Drag kind and the start
 * points. OnMouseMove acts only once the pointer has travelled 4 pixels, panning or moving live.
 * OnMouseUp finishes the gesture: it selects with the band, records a move as one undo step, or
 * makes a link. PaintFeedback draws the band and the link line from the same fields. Keys map to
 * KeyController shortcuts and arrow navigation, typed characters start editing, and dropped
 * bitmaps become attached pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MineTro.Datas;
using ZendeRel.Controls;

namespace MineTro.GUI
{
    /// <summary>Mouse and keyboard: selecting, rubber band, dragging, panning, zooming, the add
    /// and link modes, keys and the context menu.</summary>
    public partial class NovaView
    {
        enum Drag { None, Pan, Band, Move, Link }

        Drag drag;
        /// <summary>
        /// downAt is the press point in control coordinates, and scrollAt is the scroll offset when
        /// a pan starts.
        /// </summary>
        Point downAt, scrollAt;
        /// <summary>
        /// Map points from ToClient: where the press happened and where the pointer was at the last
        /// move.
        /// </summary>
        PointF downMap, nowMap;
        /// <summary>
        /// Becomes true once the pointer leaves the 4-pixel threshold; until then a press counts as
        /// a click.
        /// </summary>
        bool moved;
        List<NMMapBranch> dragBranches;
        List<NMGraphic> dragGraphics;
        NMMapBranch linkStart;
        /// <summary>
        /// A graphic that was already selected and was clicked without modifiers, so that it can be
        /// selected alone on release.
        /// </summary>
        NMGraphic clicked;

        /// <summary>The topmost graphic shown at a map point, with the layout brought up to date.</summary>
        internal NMGraphic GraphicAt(PointF p)
        {
            if (map == null) return null;
            EnsureLayout();
            return map.GraphicUnderPointIgnoringBranch(p, null);
        }

        NMMapBranch BranchAt(PointF p)
        {
            NMGraphic g = GraphicAt(p);
            // Gives a branch only when the topmost graphic is that branch's handle; a hit on an
            // attached graphic gives null.
            return g != null && g.Branch() != null && MapLayout.Handle(g.Branch()) == g ? g.Branch() : null;
        }

        /// <summary>Makes the branch the selection and adds a child or sibling to it.</summary>
        void AddTo(NMMapBranch b, bool sibling)
        {
            Select(MapLayout.Handle(b));
            SuggestBranch(sibling);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (map == null) return;
            // Any press commits an edit in progress before the gesture begins.
            StopEditing();
            PointF p = ToClient(e.Location);
            downAt = e.Location;
            downMap = nowMap = p;
            moved = false;
            // Only the left button starts a gesture; the right button is handled on release as a
            // context menu request.
            if (e.Button != MouseButtons.Left) return;
            NMMapBranch b;
            switch (mode)
            {
                case ViewMode.ScrollView:
                    drag = Drag.Pan;
                    // AutoScrollPosition reads back negative offsets, so they are negated to get
                    // the positive position needed when setting it.
                    scrollAt = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
                    return;
                case ViewMode.ZoomingIn:
                    // Shift zooms out. At 100% one click gives 150; with Shift it gives 66.67,
                    // rounded to 67. The result is clamped to 10 to 400.
                    float z = Zoom * 100 * ((ModifierKeys & Keys.Shift) != 0 ? 1 / 1.5f : 1.5f);
                    map.SetZoomAmount((float)Math.Round(Math.Max(10, Math.Min(400, z))));
                    UpdateCanvas();
                    CenterOn(p);
                    ModeDone();
                    return;
                case ViewMode.AddChildView:
                case ViewMode.AddSiblingView:
                    // A click on empty space, or in read-only mode, does nothing and leaves the
                    // mode on; ModeDone runs before the branch is added.
                    if (ReadOnly || (b = BranchAt(p)) == null) return;
                    bool sibling = mode == ViewMode.AddSiblingView;
                    ModeDone();
                    AddTo(b, sibling);
                    return;
                case ViewMode.AddBranchAtPointView:
                    if (ReadOnly) return;
                    ModeDone();
                    // A new branch is created at the click point, then its text is edited at once.
                    map.PublicCreateChildrenOfTypeCustomBranchNameAtLocation(map.Document().GraphicClassIdentifier(), null, Point.Round(p));
                    EnsureLayout();
                    StartEditing();
                    return;
                case ViewMode.LinkView:
                    if (ReadOnly || (b = BranchAt(p)) == null) return;
                    // A click on a second branch finishes a link started by an earlier click;
                    // otherwise this branch becomes the start and a drag may draw the line.
                    if (linkStart != null && linkStart != b) { Link(b); return; }
                    linkStart = b;
                    drag = Drag.Link;
                    return;
            }
            // The mark beside a collapsed branch shows its children again.
            NMMapBranch shut = MapLayout.Shown(map).FirstOrDefault(x => x.ChildrenHidden() && x.CountOfChildren() > 0 && MapPainter.CollapsedMark(x).Contains(p));
            // Collapsed marks are hit-tested before selection, so such a click only reveals the
            // children.
            if (shut != null && !ReadOnly) { shut.PublicSetChildrenHidden(false); return; }
            if (!Selectable) return;
            NMGraphic g = GraphicAt(p);
            // Shift or Control toggles a graphic in or out of the selection.
            bool shift = (ModifierKeys & (Keys.Shift | Keys.Control)) != 0;
            if (g == null)
            {
                if (!shift) map.RemoveAllSelectedGraphics();
                drag = Drag.Band;
                return;
            }
            bool selected = map.SelectedGraphics().ContainsObject(g);
            if (shift && selected) { map.Deselect(g); return; }
            if (shift) g.TryToSelect();
            else if (!selected) Select(g);
            // A click on one of several selected graphics selects it alone unless it drags them.
            clicked = !shift && selected ? g : null;
            // A double click edits instead of starting a drag.
            if (e.Clicks == 2) { StartEditing(); return; }
            if (ReadOnly) return;
            // Dragging moves the selected branches with their subtrees and the selected attachments.
            var sel = GetSelectedGraphics();
            // The root cannot be dragged. A branch is dropped when it appears in MapLayout.Shown
            // of another dragged branch, so it is not shifted twice.
            dragBranches = map.SelectedBranches().Cast<NMMapBranch>().Where(x => x.Parent() != null).ToList();
            dragBranches = dragBranches.Where(x => !dragBranches.Any(y => y != x && MapLayout.Shown(y).Contains(x))).ToList();
            // Only graphics attached to a branch through its linked graphics are dragged along.
            dragGraphics = sel.Where(x => x.Branch() != null && x.Branch().LinkedGraphics().ContainsObject(x)).ToList();
            drag = Drag.Move;
        }

        void Link(NMMapBranch end)
        {
            NMMapBranch start = linkStart;
            linkStart = null;
            // The link state is cleared before the line is created, so the next click starts
            // afresh.
            drag = Drag.None;
            map.PublicCreateLinkLineFromBranchToBranch(start, end);
            ModeDone();
            Invalidate();
        }

        /// <summary>Moves branches (with their subtrees) and attached graphics; recorded for undo.</summary>
        static void MoveBy(NMMap m, List<NMMapBranch> branches, List<NMGraphic> graphics, float dx, float dy, bool record)
        {
            foreach (NMMapBranch b in branches) MoveSubtree(b, dx, dy);
            foreach (NMGraphic g in graphics) g.Frame = new RectangleF(g.Frame.X + dx, g.Frame.Y + dy, g.Frame.Width, g.Frame.Height);
            if (!record) return;
            // When recording, the opposite move is registered as the undo step; it records too, so
            // each step has an inverse.
            m.Undoable(() => MoveBy(m, branches, graphics, -dx, -dy, true));
            m.Post("GraphicNeedsRedraw");
        }

        static void MoveSubtree(NMMapBranch b, float dx, float dy)
        {
            MapLayout.Translate(b, dx, dy);
            foreach (NMMapBranch c in b.Children()) MoveSubtree(c, dx, dy);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (map == null || drag == Drag.None) return;
            PointF p = ToClient(e.Location);
            // Distance is measured as dx+dy in pixels: a move 2 right and 1 down (3) is still a
            // click.
            if (!moved && Math.Abs(e.X - downAt.X) + Math.Abs(e.Y - downAt.Y) < 4) return;
            moved = true;
            switch (drag)
            {
                case Drag.Pan:
                    // Dragging 30 pixels right lowers the scroll X by 30, so the map follows the
                    // pointer.
                    AutoScrollPosition = new Point(scrollAt.X - (e.X - downAt.X), scrollAt.Y - (e.Y - downAt.Y));
                    break;
                case Drag.Move:
                    // Each event moves by the distance since the previous event, unrecorded.
                    MoveBy(map, dragBranches, dragGraphics, p.X - nowMap.X, p.Y - nowMap.Y, false);
                    break;
            }
            nowMap = p;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (map == null) return;
            PointF p = ToClient(e.Location);
            Drag d = drag;
            drag = Drag.None;
            if (e.Button == MouseButtons.Right)
            {
                if (ContexMenuEvent != null) ContexMenuEvent(this, new ContextMenuEventArgs(ContextMenuReason.Mouse, this, e.Location));
                return;
            }
            switch (d)
            {
                case Drag.Band:
                    if (!moved) break;
                    RectangleF r = RectangleF.FromLTRB(Math.Min(downMap.X, p.X), Math.Min(downMap.Y, p.Y), Math.Max(downMap.X, p.X), Math.Max(downMap.Y, p.Y));
                    // The band adds shown branches whose frames it touches to the selection,
                    // without clearing it.
                    foreach (NMMapBranch b in MapLayout.Shown(map).Where(b => r.IntersectsWith(b.MainGraphic().Frame)).ToList())
                        MapLayout.Handle(b).TryToSelect();
                    break;
                case Drag.Move:
                    // A release without movement on an already selected graphic makes it the only
                    // selection.
                    if (!moved) { if (clicked != null) Select(clicked); break; }
                    float dx = nowMap.X - downMap.X, dy = nowMap.Y - downMap.Y;
                    // The live moves were not recorded. They are undone here, and the whole move
                    // is redone inside Group with recording, giving one undoable Move. For
                    // example, press at (10,10) and last (40,25) give dx=30, dy=15.
                    MoveBy(map, dragBranches, dragGraphics, -dx, -dy, false);
                    map.Group("Move", () => MoveBy(map, dragBranches, dragGraphics, dx, dy, true));
                    break;
                case Drag.Link:
                    NMMapBranch end = BranchAt(p);
                    // A drag ending on another branch links. A drag ending elsewhere drops the
                    // start. A release without movement keeps the start so that a second click can
                    // finish the link.
                    if (moved && end != null && end != linkStart) Link(end);
                    else if (moved) linkStart = null;
                    break;
            }
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) != 0 && map != null)
            {
                // Each wheel notch scales by 1.1: 100 gives 110 going up, and 90.9 rounded to 91
                // going down. The result is clamped to 10 to 400.
                map.SetZoomAmount((float)Math.Round(Math.Max(10, Math.Min(400, Zoom * 100 * (e.Delta > 0 ? 1.1f : 1 / 1.1f)))));
                return;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>The rubber band and the line of a link being drawn.</summary>
        void PaintFeedback(Graphics g)
        {
            // Pen widths are divided by shownZoom so that the lines keep their width on screen at
            // any zoom.
            if (drag == Drag.Band && moved)
                using (Pen p = new Pen(SystemColors.Highlight, 1 / shownZoom) { DashStyle = DashStyle.Dot })
                    g.DrawRectangle(p, Math.Min(downMap.X, nowMap.X), Math.Min(downMap.Y, nowMap.Y), Math.Abs(nowMap.X - downMap.X), Math.Abs(nowMap.Y - downMap.Y));
            if (drag == Drag.Link && moved && linkStart != null)
                using (Pen p = new Pen(Color.Gray, 2 / shownZoom) { DashStyle = DashStyle.Dash })
                    g.DrawLine(p, MapLayout.Center(linkStart.MainGraphic().Frame), nowMap);
        }

        // --- Keyboard ---------------------------------------------------------------------

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                // These keys reach OnKeyDown instead of being taken for dialog navigation.
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Return: case Keys.Insert: case Keys.Escape:
                    return true;
                // Ctrl+Tab goes on to the window, which moves to the next map.
                case Keys.Tab:
                    // A plain Tab stays in the view.
                    return (keyData & Keys.Control) == 0;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // While editing, keys belong to the editor.
            if (e.Handled || map == null || IsEditing) return;
            KeyController k = KeyController.Shared;
            Keys key = e.KeyData;
            // A key is marked handled up front, and the mark is withdrawn at the end when nothing
            // matched.
            e.Handled = true;
            NMMapBranch sel = map.SelectedBranches().Cast<NMMapBranch>().FirstOrDefault();
            if (key == k.AddBranchKey && !ReadOnly) SuggestBranch(false);
            else if (key == k.AddSiblingKey && !ReadOnly) SuggestBranch(true);
            else if (key == k.EnterEditModeKey) StartEditing();
            else if (key == k.AutoArrangeBranch && !ReadOnly && sel != null) map.PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(map.SelectedBranches(), true);
            else if (key == Keys.Delete || key == Keys.Back) DeleteSelection();
            // The window hands the edit shortcuts to the focused control.
            else if (key == (Keys.Control | Keys.Z)) Undo();
            else if (key == (Keys.Control | Keys.Y)) Redo();
            else if (key == (Keys.Control | Keys.X)) Cut();
            else if (key == (Keys.Control | Keys.C)) Copy();
            else if (key == (Keys.Control | Keys.V)) Paste();
            else if (key == (Keys.Control | Keys.A)) SelectAll();
            else if (key == Keys.Escape) { if (mode != ViewMode.NormalView) Mode = ViewMode.NormalView; else map.RemoveAllSelectedGraphics(); }
            else if (key == Keys.Apps || key == (Keys.Shift | Keys.F10))
            {
                if (ContexMenuEvent != null)
                {
                    // The keyboard context menu opens at the middle of the first selected branch,
                    // or at the middle of the view when no branch is selected.
                    PointF at = sel == null ? new PointF(ClientSize.Width / 2, ClientSize.Height / 2) : ToControl(MapLayout.Center(sel.MainGraphic().Frame));
                    ContexMenuEvent(this, new ContextMenuEventArgs(ContextMenuReason.Keyboard, this, Point.Round(at)));
                }
            }
            else if (sel != null && (key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down)) Navigate(sel, key);
            else e.Handled = false;
        }

        /// <summary>Arrow keys: towards the parent or the first child on that side, or to the
        /// previous or next sibling.</summary>
        void Navigate(NMMapBranch b, Keys key)
        {
            NMMapBranch to = null, p = b.Parent();
            // For the root, the pressed key picks the side; for any other branch, its side of the
            // parent does. An outward key then goes to the first shown child (for the root, the
            // first one on that side), and an inward key goes to the parent.
            bool left = p == null ? key == Keys.Left : MapLayout.LeftOfParent(b);
            if (key == Keys.Up || key == Keys.Down)
            {
                if (p != null)
                {
                    // Siblings are taken from the same side only and ordered by the top of their
                    // frames.
                    var sibs = MapLayout.ShownChildren(p).Where(s => MapLayout.LeftOfParent(s) == left)
                        .OrderBy(s => s.MainGraphic().Frame.Y).ToList();
                    int i = sibs.IndexOf(b) + (key == Keys.Up ? -1 : 1);
                    // Up on the first sibling or Down on the last moves nowhere.
                    if (i >= 0 && i < sibs.Count) to = sibs[i];
                }
            }
            else if ((key == Keys.Left) == left)
                to = MapLayout.ShownChildren(b).FirstOrDefault(c => p != null || MapLayout.LeftOfParent(c) == left);
            else to = p;
            if (to == null) return;
            Select(MapLayout.Handle(to));
            ScrollSelectionToVisible();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Typing over a selected branch starts editing its text with the typed character.
            if (e.Handled || map == null || IsEditing || ReadOnly || char.IsControl(e.KeyChar)) return;
            // Typing starts editing only when exactly one branch is selected; the character
            // replaces the text.
            if (map.SelectedBranches().Count() != 1) return;
            e.Handled = true;
            StartEditing(e.KeyChar.ToString());
        }

        /// <summary>A picture dragged from the images window is attached to the branch it is
        /// dropped on.</summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // The copy effect is offered only while a bitmap is held over a branch's handle.
            if (!ReadOnly && e.Data.GetDataPresent(DataFormats.Bitmap) && BranchAt(ToClient(PointToClient(new Point(e.X, e.Y)))) != null)
                e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            NMMapBranch b = ReadOnly ? null : BranchAt(ToClient(PointToClient(new Point(e.X, e.Y))));
            Image image = e.Data.GetData(DataFormats.Bitmap) as Image;
            // The drop attaches the picture when it lands on a branch and the view is not
            // read-only.
            if (b != null && image != null) PasteAttached(b, image, null);
        }
    }
}
