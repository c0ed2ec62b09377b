using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI.Printing;
using ZendeRel.Controls;

namespace MineTro.GUI
{
    /// <summary>
    /// The map view of a map tab: shows one NMMap at its zoom, scrolls over it, and edits it by
    /// mouse and keyboard in the current ViewMode. Changes go through the model, which records
    /// them for undo and posts the notifications that make the view redraw.
    /// </summary>
    public partial class NovaView : ScrollableControl, IEditTarget
    {
        /// <summary>What a click on the map does. Several spellings name the same mode.</summary>
        public enum ViewMode
        {
            NormalView = 0, NONE = 0,
            ScrollView,
            ZoomingIn,
            AddChildView,
            AddSiblingView,
            AddBranchAtPointView,
            LinkView, LineModification = LinkView, ADD_LINK = LinkView
        }

        /// <summary>Whether a mode stays after its action or falls back to NormalView.</summary>
        public enum ViewModeLifetime
        {
            PERSISTENT = 0, Forever = 0,
            Single = 1, OneShot = 1, Temporary = 1, ONLY_ONCE = 1
        }

        public enum PasteMode { NORMAL, ATTACHED_GRAPHICS, PLAIN_TEXT }

        NMMap map;
        ViewMode mode;
        ViewModeLifetime lifetime;
        bool rapidFire, dirty = true;
        RectangleF canvas;
        float shownZoom = 1;
        PointF? pending;

        public NovaView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            Selectable = true;
            AllowDrop = true;
            NSNotificationCenter.cls_DefaultCenter().Notification += OnModelNotification;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopEditing();
                NSNotificationCenter.cls_DefaultCenter().Notification -= OnModelNotification;
                if (ActiveView == this) ActiveView = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>The view of the active document window.</summary>
        public static NovaView ActiveView { get; set; }

        public event EventHandler<ContextMenuEventArgs> ContexMenuEvent;
        public event EventHandler ModeChanged, ModeLifeTimeChanged, SelectionChanged, IsEditingChanged;
        public event EventHandler<GenericEventArgs<bool>> RapidFireChanged;

        /// <summary>No change through the view when set.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>Clicks select graphics when set.</summary>
        public bool Selectable { get; set; }

        public NMMap Document
        {
            get { return map; }
            set
            {
                if (map == value) return;
                StopEditing();
                map = value;
                dirty = true;
                canvas = RectangleF.Empty;
                UpdateCanvas();
                Invalidate();
            }
        }

        public ViewMode Mode
        {
            get { return mode; }
            set
            {
                if (mode == value) return;
                mode = value;
                linkStart = null;
                Cursor = value == ViewMode.ScrollView ? Cursors.Hand : value == ViewMode.NormalView ? Cursors.Default : Cursors.Cross;
                if (ModeChanged != null) ModeChanged(this, EventArgs.Empty);
            }
        }

        public ViewModeLifetime ModeLifeTime
        {
            get { return lifetime; }
            set
            {
                if (lifetime == value) return;
                lifetime = value;
                if (ModeLifeTimeChanged != null) ModeLifeTimeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Rapid fire text entry: leaving the edit of a new branch with Enter adds the
        /// next one and edits it.</summary>
        public bool RapidFire
        {
            get { return rapidFire; }
            set
            {
                if (rapidFire == value) return;
                rapidFire = value;
                if (RapidFireChanged != null) RapidFireChanged(this, new GenericEventArgs<bool>(value));
            }
        }

        /// <summary>A single-use mode falls back to the normal one after its action.</summary>
        void ModeDone()
        {
            if (lifetime == ViewModeLifetime.Single) Mode = ViewMode.NormalView;
        }

        // --- Model notifications ----------------------------------------------------------

        void OnModelNotification(NSNotification n)
        {
            NMObject o = n.Object() as NMObject;
            if (map == null || IsDisposed || o == null || o.Doc != map.Document()) return;
            string name = n.Name();
            dirty = true;
            if (name == "NMMapZoomNeedsUpdateNotification" && o == map) UpdateCanvas();
            Invalidate();
            if (name == "SelectedGraphicsChangedNotification" && o == map && SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        // --- Coordinates and scrolling ----------------------------------------------------

        float Zoom
        {
            get
            {
                float z = map == null ? 100 : map.ZoomAmount() > 0 ? map.ZoomAmount() : map.Document().ZoomAmount();
                return Math.Max(0.05f, z / 100);
            }
        }

        /// <summary>Sizes and lays the map out if it changed since.</summary>
        internal void EnsureLayout()
        {
            if (map != null && dirty) UpdateCanvas();
        }

        /// <summary>Brings the layout up to date and makes the scrollable area the map's bounds
        /// with a view's size of room around them, keeping the centre of the view in place.</summary>
        void UpdateCanvas()
        {
            if (map == null) { AutoScrollMinSize = Size.Empty; return; }
            PointF keep = pending ?? (canvas.IsEmpty ? PointF.Empty : ToClient(new Point(ClientSize.Width / 2, ClientSize.Height / 2)));
            dirty = false;
            MapLayout.Update(map);
            float z = Zoom;
            RectangleF b = MapLayout.Bounds(map);
            b.Inflate(Math.Max(100, ClientSize.Width) / z, Math.Max(100, ClientSize.Height) / z);
            bool first = canvas.IsEmpty;
            canvas = b;
            shownZoom = z;
            Size min = new Size((int)(b.Width * z), (int)(b.Height * z));
            if (AutoScrollMinSize != min) AutoScrollMinSize = min;
            CenterOn(first ? MapLayout.Center(map.Root().MainGraphic().Frame) : keep);
        }

        /// <summary>The map point under a point of the control.</summary>
        public PointF ToClient(Point p)
        {
            return new PointF((p.X - AutoScrollPosition.X) / shownZoom + canvas.X, (p.Y - AutoScrollPosition.Y) / shownZoom + canvas.Y);
        }

        /// <summary>The control point over a map point.</summary>
        internal PointF ToControl(PointF p)
        {
            return new PointF((p.X - canvas.X) * shownZoom + AutoScrollPosition.X, (p.Y - canvas.Y) * shownZoom + AutoScrollPosition.Y);
        }

        /// <summary>The part of the map the view shows.</summary>
        internal RectangleF VisibleArea
        {
            get
            {
                PointF a = ToClient(Point.Empty);
                return new RectangleF(a.X, a.Y, ClientSize.Width / shownZoom, ClientSize.Height / shownZoom);
            }
        }

        /// <summary>Scrolls the map point to the middle of the view. A view not yet shown at its
        /// size keeps the point and centres it when it is.</summary>
        internal void CenterOn(PointF p)
        {
            pending = Visible && ClientSize.Width > 0 && ClientSize.Height > 0 ? (PointF?)null : p;
            AutoScrollPosition = new Point((int)((p.X - canvas.X) * shownZoom - ClientSize.Width / 2), (int)((p.Y - canvas.Y) * shownZoom - ClientSize.Height / 2));
            Invalidate();
        }

        public void CenterRoot()
        {
            if (map == null) return;
            EnsureLayout();
            CenterOn(MapLayout.Center(map.Root().MainGraphic().Frame));
        }

        /// <summary>Zooms so the whole map fits the view, and centres it.</summary>
        public void ZoomToBounds()
        {
            if (map == null) return;
            EnsureLayout();
            RectangleF b = MapLayout.Bounds(map);
            b.Inflate(20, 20);
            float z = Math.Min(ClientSize.Width / b.Width, ClientSize.Height / b.Height) * 100;
            map.SetZoomAmount((float)Math.Round(Math.Max(10, Math.Min(400, z))));
            UpdateCanvas();
            CenterOn(MapLayout.Center(b));
        }

        /// <summary>Sets the map's print scale so that it fits one printed page.</summary>
        public void ScaleToPage()
        {
            if (map == null) return;
            EnsureLayout();
            RectangleF b = MapLayout.Bounds(map);
            SizeF page = NMPrintDialog.PageSize();
            map.SetScaleAmount((float)Math.Floor(Math.Min(page.Width / b.Width, page.Height / b.Height) * 100));
        }

        public void ScrollSelectionToVisible()
        {
            if (map == null) return;
            EnsureLayout();
            var frames = GetSelectedGraphics().Select(g => g.Branch() != null && MapLayout.Handle(g.Branch()) == g ? g.Branch().MainGraphic().Frame : g.Frame).ToList();
            if (frames.Count == 0) return;
            RectangleF r = frames.Aggregate(RectangleF.Union);
            if (!VisibleArea.Contains(r)) CenterOn(MapLayout.Center(r));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (map != null && !canvas.IsEmpty) UpdateCanvas();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Scrolling waits for the window to be shown, so it comes after.
            if (pending != null && map != null && IsHandleCreated) BeginInvoke((Action)delegate { if (pending != null) UpdateCanvas(); });
        }

        // --- Painting ---------------------------------------------------------------------

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (map == null) { g.Clear(BackColor); base.OnPaint(e); return; }
            EnsureLayout();
            var state = g.Save();
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            g.ScaleTransform(shownZoom, shownZoom);
            g.TranslateTransform(-canvas.X, -canvas.Y);
            MapPainter.Draw(g, map, VisibleArea, GetSelectedGraphics());
            PaintFeedback(g);
            g.Restore(state);
            base.OnPaint(e);
        }

        // --- Selection --------------------------------------------------------------------

        /// <summary>Makes the graphics the selection, ending an edit in progress.</summary>
        public void Select(params NMGraphic[] graphics)
        {
            if (map == null) return;
            StopEditing();
            map.RemoveAllSelectedGraphics();
            foreach (NMGraphic g in graphics) g.TryToSelect();
        }

        public List<NMGraphic> GetSelectedGraphics()
        {
            return map == null ? new List<NMGraphic>() : map.SelectedGraphics().Cast<NMGraphic>().ToList();
        }

        public void SelectAll()
        {
            if (IsEditing) { editor.SelectAll(); return; }
            if (map == null) return;
            Select(MapLayout.Shown(map).Select(MapLayout.Handle).ToArray());
        }

        public void DeleteSelection()
        {
            if (map == null || ReadOnly) return;
            if (IsEditing) { editor.ReplaceSelection(""); return; }
            map.PublicDeleteSelectedGraphics();
        }

        public void Undo()
        {
            if (IsEditing) { editor.Undo(); return; }
            NSUndoManager um = map == null ? null : map.Document().UndoManager();
            if (um != null && um.CanUndo()) um.Undo();
        }

        public void Redo()
        {
            if (IsEditing) { editor.Redo(); return; }
            NSUndoManager um = map == null ? null : map.Document().UndoManager();
            if (um != null && um.CanRedo()) um.Redo();
        }

        /// <summary>Puts the keyboard focus where typing goes: the text being edited, or the view.</summary>
        public void FocusAppropriately()
        {
            if (IsEditing) editor.Focus(); else Focus();
        }

        /// <summary>Adds a child or sibling of each selected branch (a child of the root when
        /// nothing is selected) where the map's layout puts it, and edits its text.</summary>
        public void SuggestBranch(bool sibling)
        {
            if (map == null || ReadOnly) return;
            if (map.SelectedBranches().Count() == 0) Select(MapLayout.Handle(map.Root()));
            if (sibling) map.PublicCreateDefaultSiblings(); else map.PublicCreateDefaultChildren();
            EnsureLayout();
            ScrollSelectionToVisible();
            StartEditing();
        }
    }
}
