using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>
    /// A control that shows a view larger than itself and scrolls over it. Subclasses paint in
    /// view coordinates (PaintView) and convert with ToControl/ToView. It also starts drags:
    /// a left-button move past the system drag size asks DragValue for what to drag.
    /// </summary>
    public class ScrollView : ScrollableControl
    {
        Size viewSize;
        ScrollBarPolicy hPolicy;
        ScrollBarPolicy vPolicy;
        GraphicsUnit pageUnit = GraphicsUnit.Pixel;
        DragBehavior dragBehavior;
        DragingForm dragingForm;
        AnimationCollection animations;
        Point dragStart;
        bool mayDrag;
        bool dragging;

        public ScrollView()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            IsMouseScroll = true;
            IsKeyNavigate = true;
        }

        /// <summary>The size of the whole view.</summary>
        public Size ViewSize
        {
            get { return viewSize; }
            set
            {
                if (viewSize == value)
                    return;
                viewSize = value;
                UpdateScrollSize();
            }
        }

        void UpdateScrollSize()
        {
            AutoScrollMinSize = new Size(
                hPolicy == ScrollBarPolicy.Never ? 0 : viewSize.Width,
                vPolicy == ScrollBarPolicy.Never ? 0 : viewSize.Height);
        }

        public ScrollBarPolicy HorizontalScrollBarPolicy
        {
            get { return hPolicy; }
            set { hPolicy = value; UpdateScrollSize(); }
        }

        public ScrollBarPolicy VerticalScrollBarPolicy
        {
            get { return vPolicy; }
            set { vPolicy = value; UpdateScrollSize(); }
        }

        /// <summary>Whether the mouse wheel scrolls the view.</summary>
        public bool IsMouseScroll { get; set; }

        /// <summary>Whether the arrow keys move through the view.</summary>
        public bool IsKeyNavigate { get; set; }

        /// <summary>The unit the view is measured in.</summary>
        public GraphicsUnit PageUnit
        {
            get { return pageUnit; }
            set { pageUnit = value; Invalidate(); }
        }

        public Rectangle ToControl(Rectangle viewRect)
        {
            viewRect.Offset(AutoScrollPosition);
            return viewRect;
        }

        public Point ToView(Point controlPoint)
        {
            return controlPoint - (Size)AutoScrollPosition;
        }

        /// <summary>Scrolls as little as needed to show viewRect.</summary>
        public void ScrollToVisible(Rectangle viewRect)
        {
            Rectangle shown = new Rectangle(ToView(Point.Empty), ClientSize);
            Point p = shown.Location;
            if (viewRect.Right > shown.Right) p.X += viewRect.Right - shown.Right;
            if (viewRect.X < p.X) p.X = viewRect.X;
            if (viewRect.Bottom > shown.Bottom) p.Y += viewRect.Bottom - shown.Bottom;
            if (viewRect.Y < p.Y) p.Y = viewRect.Y;
            if (p != shown.Location)
                AutoScrollPosition = p;
        }

        public AnimationCollection Animations
        {
            get { return animations ?? (animations = new AnimationCollection(this)); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Point origin = AutoScrollPosition;
            e.Graphics.PageUnit = pageUnit;
            e.Graphics.TranslateTransform(origin.X, origin.Y);
            Rectangle clip = e.ClipRectangle;
            clip.Offset(-origin.X, -origin.Y);
            PaintView(e.Graphics, clip);
            if (animations != null)
                animations.Paint(e.Graphics, clip);
            base.OnPaint(e);
        }

        /// <summary>Paints the view; g is set up for view coordinates.</summary>
        protected virtual void PaintView(Graphics g, Rectangle viewClip)
        {
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (IsMouseScroll)
                base.OnMouseWheel(e);
        }

        #region drag

        public DragBehavior DragBehavior
        {
            get { return dragBehavior; }
            set
            {
                dragBehavior = value;
                AllowDrop = value == DragBehavior.SingleDragControl;
            }
        }

        /// <summary>The half-transparent picture that follows the mouse while dragging.</summary>
        public DragingForm DragingForm
        {
            get { return dragingForm ?? (dragingForm = new DragingForm()); }
        }

        public virtual DragDropEffects DragAllowedEffects()
        {
            return DragDropEffects.Copy | DragDropEffects.Move;
        }

        /// <summary>What a drag starting now carries; null starts none.</summary>
        public virtual object DragValue()
        {
            return null;
        }

        /// <summary>Runs the drag and returns what the target did with it.</summary>
        public virtual DragDropEffects StartDraging(DragDropEffects effect, object value)
        {
            dragging = true;
            try
            {
                if (DragingForm.Image != null)
                {
                    DragingForm.MoveToMouse();
                    DragingForm.ShowNoActivate();
                }
                return DoDragDrop(value, effect);
            }
            finally
            {
                dragging = false;
                DragingForm.Hide();
                DragingForm.Image = null;
            }
        }

        /// <summary>Starts a drag of DragValue; called once the mouse has moved far enough.</summary>
        protected virtual void BeginDrag()
        {
            object value = DragValue();
            if (value != null)
                StartDraging(DragAllowedEffects(), value);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mayDrag = e.Button == MouseButtons.Left && dragBehavior != DragBehavior.None;
            dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Size d = SystemInformation.DragSize;
            if (mayDrag && e.Button == MouseButtons.Left &&
                (Math.Abs(e.X - dragStart.X) > d.Width / 2 || Math.Abs(e.Y - dragStart.Y) > d.Height / 2))
            {
                mayDrag = false;
                BeginDrag();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mayDrag = false;
            base.OnMouseUp(e);
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
            if (dragingForm != null && dragingForm.Visible)
                dragingForm.MoveToMouse();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // A control that drags only within itself refuses drags from elsewhere.
            if (dragBehavior == DragBehavior.SingleDragControl && !dragging)
                e.Effect = DragDropEffects.None;
            base.OnDragOver(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (dragingForm != null)
                    dragingForm.Dispose();
                if (animations != null)
                    animations.Clear();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
