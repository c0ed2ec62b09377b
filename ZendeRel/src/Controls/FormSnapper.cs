using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using ZendeRel.Utils;

namespace ZendeRel.Controls
{
    /// <summary>
    /// Helps you implementing "docking windows".
    /// </summary>
    public class FormSnapper : IDisposable
    {
        /// <summary>
        /// Dispose sets this to null, and IsDisposed and the public accessors rely on this field
        /// alone.
        /// </summary>
        Form master;
        Form slave;
        SlaveMoveTracker tracker;
        GetSnapRectangle getOutsideRect;
        GetSnapRectangle getInsideRect;
        /// <summary>
        /// Distance in pixels, kept above zero by SnapDistance.
        /// </summary>
        int snapDistance = 7;
        SnapEdge edgeMask = SnapEdge.AllMask;
        /// <summary>
        /// Holds at most one horizontal and one vertical flag, as produced by GetEdge; None means
        /// the slave is not snapped.
        /// </summary>
        SnapEdge edge;
        bool autoSnapping;
        /// <summary>
        /// Master location at its last move or when AutoSnapping was enabled; master_Moved shifts
        /// the slave by the difference from it.
        /// </summary>
        Point masterPosition;
        bool placing;

        /// <summary>
        /// Creates a new instance of <see cref="FormSnapper"/>, taking GetDisplayRect as the source for the master form snapping rectangle.
        /// </summary>
        /// <param name="master">The master form to snap to.</param>
        /// <param name="slave">The slave form that will be snapped.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><c>master</c> is <see langword="null"/></para>
        /// <para>- or -</para>
        /// <para><c>slave</c> is <see langword="null"/></para>
        /// </exception>
        public FormSnapper(Form master, Form slave)
            : this(master, slave, GetDisplayRect, GetDisplayRect)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="FormSnapper"/>.
        /// </summary>
        /// <param name="master">The master form to snap to.</param>
        /// <param name="slave">The slave form that will be snapped.</param>
        /// <param name="getInside">Delegate to a function that returns the inside snapping rectangle for the master form.</param>
        /// <param name="getOutside">Delegate to a function that returns the outside snapping rectangle for the master form.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><c>master</c> is <see langword="null"/></para>
        /// <para>- or -</para>
        /// <para><c>slave</c> is <see langword="null"/></para>
        /// <para>- or -</para>
        /// <para><c>getInside</c> is <see langword="null"/></para>
        /// <para>- or -</para>
        /// <para><c>getOutside</c> is <see langword="null"/></para>
        /// </exception>
        public FormSnapper(
            Form master,
            Form slave,
            GetSnapRectangle getInside,
            GetSnapRectangle getOutside)
        {
            if (master == null)
            {
                throw new ArgumentNullException("master");
            }
            if (slave == null)
            {
                throw new ArgumentNullException("slave");
            }
            if (getInside == null)
            {
                throw new ArgumentNullException("getInside");
            }
            if (getOutside == null)
            {
                throw new ArgumentNullException("getOutside");
            }
            this.master = master;
            this.slave = slave;
            getInsideRect = getInside;
            getOutsideRect = getOutside;
            // Both forms' Disposed events dispose this instance, so the snapper never outlives
            // either form.
            this.master.SizeChanged += new EventHandler(master_Resized);
            this.master.LocationChanged += new EventHandler(master_Moved);
            this.master.Disposed += new EventHandler(form_Disposed);
            this.slave.Disposed += new EventHandler(form_Disposed);
            // A destroyed slave handle turns AutoSnapping off, which releases the tracker from
            // that handle.
            this.slave.HandleDestroyed += new EventHandler(slave_HandleDestroyed);
            // The tracker is attached to no window until AutoSnapping is set to true.
            tracker = new SlaveMoveTracker(this);
        }

        void slave_HandleDestroyed(object sender, EventArgs e)
        {
            AutoSnapping = false;
        }

        void form_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Disposes all resources that are allocating by the <see cref="FormSnapper"/>.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing once master is null.
            if (master != null)
            {
                // Runs first so the tracker releases the slave handle while the fields are still
                // set.
                AutoSnapping = false;
                // Removal works with new delegate instances because delegates compare equal by
                // target and method.
                master.SizeChanged -= new EventHandler(master_Resized);
                master.LocationChanged -= new EventHandler(master_Moved);
                master.Disposed -= new EventHandler(form_Disposed);
                slave.Disposed -= new EventHandler(form_Disposed);
                slave.HandleDestroyed -= new EventHandler(slave_HandleDestroyed);
            }
            master = null;
            slave = null;
        }

        /// <summary>
        /// <see langword="true"/> if this instance is disposed, otherwise <see langword="false"/>.
        /// </summary>
        public bool IsDisposed
        {
            get { return master == null; }
        }

        /// <summary>
        /// Gets the master form that the <see cref="Slave"/> is snapped to.
        /// </summary>
        /// <exception cref="ObjectDisposedException"><see cref="IsDisposed"/> is <see langword="true"/></exception>
        public Form Master
        {
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("FormSnapper");
                }
                return master;
            }
        }

        /// <summary>
        /// Gets the slave form that can snap to the master form.
        /// </summary>
        /// <exception cref="ObjectDisposedException"><see cref="IsDisposed"/> is <see langword="true"/></exception>
        public Form Slave
        {
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("FormSnapper");
                }
                return slave;
            }
        }

        /// <summary>
        /// Gets the <see cref="GetSnapRectangle"/> delegate that obtains the area outside <see cref="Master"/>.
        /// </summary>
        public GetSnapRectangle GetOutsideRectangleDelegate
        {
            get { return getOutsideRect; }
        }

        /// <summary>
        /// Gets the <see cref="GetSnapRectangle"/> delegate that obtains the area inside <see cref="Master"/>.
        /// </summary>
        public GetSnapRectangle GetInsideRectangleDelegate
        {
            get { return getInsideRect; }
        }

        /// <summary>
        /// Gets the rectangle that obtains the area outside the master form.
        /// </summary>
        public Rectangle GetOutsideRect()
        {
            // Goes through Master, so it throws ObjectDisposedException after disposal.
            return getOutsideRect(Master);
        }

        /// <summary>
        /// Gets the rectangle that obtains the area inside the master form.
        /// </summary>
        public Rectangle GetInsideRect()
        {
            return getInsideRect(Master);
        }

        /// <summary>
        /// Gets or sets the distance used to snap the two forms. The default value is 7.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>Attempted a value less than or equal to 0.</para>
        /// </exception>
        public int SnapDistance
        {
            get { return snapDistance; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", "value <= 0");
                }
                snapDistance = value;
            }
        }

        /// <summary>
        /// Gets or sets the snapping edge mask.
        /// </summary>
        public SnapEdge EdgeMask
        {
            get { return edgeMask; }
            set 
            { 
                edgeMask = value;
                // The edge is recomputed at once, so changing the mask can move the slave
                // immediately.
                FindCurrentEdge();
            }
        }

        /// <summary>
        /// Gets the current snapping edge.
        /// </summary>
        public SnapEdge SnapEdge
        {
            get { return edge; }
        }

        /// <summary>
        /// Updates the <see cref="SnapEdge"/> property. The value is re-calculated each time you call it.
        /// </summary>
        public void FindCurrentEdge()
        {
            Rectangle slaveBounds = Slave.Bounds; //location is updated
            edge = GetEdge(GetInsideRect(), GetOutsideRect(), ref slaveBounds, SnapDistance, EdgeMask);
            // Bounds are written back only when an edge matched, so an unsnapped slave stays where
            // it is.
            if (edge != SnapEdge.None)
            {
                Place(slaveBounds);
            }
        }

        /// <summary>
        /// Invokes automatic snapping the slave form to the master form, if it is in the valid snapping rectange
        /// </summary>
        public void AutoSnap()
        {
            // Nothing happens until an edge has been found, or while either form is hidden.
            if (SnapEdge == SnapEdge.None || !Slave.Visible || !Master.Visible)
            {
                return;
            }
            Rectangle rect = Slave.Bounds;
            // The result is kept inside the working area of the screen that shows the master.
            SnapRect(SnapEdge, Screen.FromControl(Master).WorkingArea, GetInsideRect(), GetOutsideRect(), ref rect);
            Place(rect);
        }

        /// <summary>
        /// Gets or sets a value indicating if automatic snapping this instance is enabled.
        /// </summary>
        public bool AutoSnapping
        {
            get { return autoSnapping; }
            set
            {
                if (autoSnapping == value)
                {
                    return;
                }
                if (value)
                {
                    // Reading Slave.Handle creates the handle if needed, and from here the slave's
                    // messages pass through the tracker. Mono's NativeWindow takes all the messages
                    // of a handle over instead (the form would no longer lay out or paint itself)
                    // and sends no WM_MOVING; there the slave's moves come through LocationChanged.
                    if (Type.GetType("Mono.Runtime") == null)
                        tracker.AssignHandle(Slave.Handle);
                    Slave.LocationChanged += slave_Moved;
                    autoSnapping = true;
                    // Baseline for the delta applied in master_Moved.
                    masterPosition = Master.Location;
                }
                else
                {
                    // The flag is cleared before ReleaseHandle because the tracker's override sets
                    // AutoSnapping to false again; with the flag already false, that call returns
                    // at the equality check instead of recursing.
                    autoSnapping = false;
                    if (slave != null)
                        slave.LocationChanged -= slave_Moved;
                    tracker.ReleaseHandle();
                }
                // In both cases the edge is forgotten, so the slave follows the master only after
                // it is snapped again.
                edge = SnapEdge.None;
            }
        }

        void master_Moved(object sender, EventArgs e)
        {
            // Mono raises the move before the window's screen position has changed, so the slave
            // follows once the move has been carried out.
            if (master != null && master.IsHandleCreated)
            {
                master.BeginInvoke(new MethodInvoker(FollowMaster));
            }
            else
            {
                FollowMaster();
            }
        }

        void FollowMaster()
        {
            // Does nothing once disposed.
            if (slave == null)
            {
                return;
            }
            if (AutoSnapping && SnapEdge != SnapEdge.None)
            {
                Point p = Master.Location;
                Point p0 = masterPosition;
                Rectangle rect = Slave.Bounds;
                // Keeps the slave's offset to the master: a move from (100,100) to (130,90) shifts
                // the slave by (30,-10) before it is snapped again.
                rect.Location += new Size(p.X - p0.X, p.Y - p0.Y);
                SnapRect(SnapEdge, Screen.FromControl(Master).WorkingArea, GetInsideRect(), GetOutsideRect(), ref rect);
                Place(new Rectangle(rect.Location, Slave.Size));
            }
            // Updated even when the slave is not snapped, so the next delta starts from the
            // current position.
            masterPosition = Master.Location;
        }

        /// <summary>Moves the slave without taking the move for one by the user.</summary>
        void Place(Rectangle bounds)
        {
            placing = true;
            try
            {
                Slave.Bounds = bounds;
            }
            finally
            {
                placing = false;
            }
        }

        /// <summary>
        /// X11 sends no WM_MOVING while a window is dragged, so there the move that has happened
        /// is snapped instead; elsewhere it is already snapped and stays where it is.
        /// </summary>
        void slave_Moved(object sender, EventArgs e)
        {
            if (placing || slave == null)
            {
                return;
            }
            Point p = slave.Location;
            OnSlaveMoving(ref p);
            if (p != slave.Location)
            {
                Place(new Rectangle(p, slave.Size));
            }
        }

        void master_Resized(object sender, EventArgs e)
        {
            if (slave == null)
            {
                return;
            }
            if (AutoSnapping)
            {
                // A resize changes the master rectangles, so the slave is placed against its edge
                // again.
                AutoSnap();
            }
        }

        /// <summary>
        /// Called each time the slave form is moving when the <see cref="AutoSnapping"/> become <see langword="true"/>.
        /// You can aditionally drag the slave form in your code.
        /// </summary>
        public virtual void OnSlaveMoving(ref Point location)
        {
            // Receives the location proposed for the drag; the edge found here is the one later
            // master moves and resizes keep.
            Rectangle slaveRect = new Rectangle(location, Slave.Size);
            edge = GetEdge(GetInsideRect(), GetOutsideRect(), ref slaveRect, snapDistance, EdgeMask);
            location = slaveRect.Location;
        }

        /// <summary>
        /// Gets the screen-based display rectangle of the form. This rectangle is a <see cref="GetSnapRectangle"/> type delegate.
        /// </summary>
        /// <param name="form">The form that contains the display rectangle.</param>
        /// <returns>The screen-based display rectangle of the <paramref name="form"/>.</returns>
        public static Rectangle GetDisplayRect(Form form)
        {
            // Client display area in screen coordinates, the same coordinates a top-level
            // Form.Bounds uses.
            return form.RectangleToScreen(form.DisplayRectangle);
        }

        /// <summary>
        /// Determines the location of a rectangle specified by <paramref name="slave"/>.
        /// </summary>
        /// <param name="edge">Use this value for the edge calculation.</param>
        /// <param name="screenBound">The available screen rectangle.</param>
        /// <param name="masterInside">The master form rectangle.</param>
        /// <param name="masterOutside">The master form rectangle.</param>
        /// <param name="slave">The slave rectangle to determine the location.</param>
        public static void SnapRect(
            SnapEdge edge,
            Rectangle screenBound,
            Rectangle masterInside,
            Rectangle masterOutside,
            ref Rectangle slave)
        {
            if (edge == SnapEdge.None)
            {
                return;
            }
            // At most one horizontal and one vertical branch runs. Each places the slave on the
            // edge, pulls it along the other axis until it at least touches the master, then keeps
            // it on screen along the snapping axis.
            if ((edge & SnapEdge.LeftOutside) != 0) //find Left
            {
                slave.X = masterOutside.X - slave.Width;
                SnapInside(true, masterOutside, ref slave);
                SnapCorrectRect(true, screenBound, ref slave);
            }
            else if ((edge & SnapEdge.LeftInside) != 0)
            {
                slave.X = masterInside.X;
                SnapInside(true, masterInside, ref slave);
                SnapCorrectRect(true, screenBound, ref slave);
            }
            else if ((edge & SnapEdge.RightInside) != 0)
            {
                slave.X = masterInside.Right - slave.Width;
                SnapInside(true, masterInside, ref slave);
                SnapCorrectRect(true, screenBound, ref slave);
            }
            else if ((edge & SnapEdge.RightOutside) != 0)
            {
                slave.X = masterOutside.Right;
                SnapInside(true, masterOutside, ref slave);
                SnapCorrectRect(true, screenBound, ref slave);
            }
            if ((edge & SnapEdge.TopOutside) != 0)
            {
                slave.Y = masterOutside.Y - slave.Height;
                SnapInside(false, masterOutside, ref slave);
                SnapCorrectRect(false, screenBound, ref slave);
            }
            else if ((edge & SnapEdge.TopInside) != 0)
            {
                slave.Y = masterInside.Y;
                SnapInside(false, masterInside, ref slave);
                SnapCorrectRect(false, screenBound, ref slave);
            }
            else if ((edge & SnapEdge.BottomOutside) != 0)
            {
                slave.Y = masterOutside.Bottom;
                SnapInside(false, masterOutside, ref slave);
                SnapCorrectRect(false, screenBound, ref slave);
            }
            else if ((edge & SnapEdge.BottomInside) != 0)
            {
                slave.Y = masterInside.Bottom - slave.Height;
                SnapInside(false, masterInside, ref slave);
                SnapCorrectRect(false, screenBound, ref slave);
            }
        }

        /// <summary>
        /// Clamps along one axis only. The low edge is checked first, so a slave larger than the
        /// screen ends up aligned to its left or top.
        /// </summary>
        private static void SnapCorrectRect(bool horizontal, Rectangle screenBound, ref Rectangle slave)
        {
            if (horizontal)
            {
                if (slave.X < screenBound.X)
                {
                    slave.X = screenBound.X;
                }
                else if (slave.Right > screenBound.Right)
                {
                    slave.X = screenBound.Right - slave.Width;
                }
            }
            else
            {
                if (slave.Y < screenBound.Y)
                {
                    slave.Y = screenBound.Y;
                }
                else if (slave.Bottom > screenBound.Bottom)
                {
                    slave.Y = screenBound.Bottom - slave.Height;
                }
            }
        }

        /// <summary>
        /// Works on the axis opposite to the snapping one. A slave lying entirely beyond the master
        /// on that axis is moved until its edge touches the master's; an overlapping slave is not
        /// moved.
        /// </summary>
        private static void SnapInside(bool horizontal, Rectangle master, ref Rectangle slave)
        {
            if (horizontal)
            {
                if (slave.Bottom < master.Y)
                {
                    slave.Y = master.Y - slave.Height;
                }
                else if (slave.Y > master.Bottom)
                {
                    slave.Y = master.Bottom;
                }
            }
            else
            {
                if (slave.Right < master.X)
                {
                    slave.X = master.X - slave.Width;
                }
                else if (slave.X > master.Right)
                {
                    slave.X = master.Right;
                }
            }
        }

        /// <summary>
        /// Horizontal edges are tested in the order LeftOutside, LeftInside, RightOutside,
        /// RightInside, then vertical ones in the order TopOutside, TopInside, BottomOutside,
        /// BottomInside. The first match per axis wins and the slave is moved onto it. Outside
        /// edges compare the facing slave side, and inside edges compare the same side. Edges
        /// missing from mask never match.
        /// </summary>
        public static SnapEdge GetEdge(
            Rectangle masterInside,
            Rectangle masterOutside,
            ref Rectangle slave,
            int treshold,
            SnapEdge mask)
        {
            SnapEdge edge = SnapEdge.None;
            Point m1;
            Point m2;
            Point s1;
            Point s2;
            m1 = Geometry.GetVertex(RectangleVertex.TopLeft, masterOutside);
            m2 = Geometry.GetVertex(RectangleVertex.BottomLeft, masterOutside);
            s1 = Geometry.GetVertex(RectangleVertex.TopRight, slave);
            s2 = Geometry.GetVertex(RectangleVertex.BottomRight, slave);
            if ((mask & SnapEdge.LeftOutside) != 0
                && SegSnap(m1, m2, s1, s2, treshold))
            {
                slave.X = masterOutside.X - slave.Width;
                edge |= SnapEdge.LeftOutside;
            }
            else
            {
                m1 = Geometry.GetVertex(RectangleVertex.TopLeft, masterInside);
                m2 = Geometry.GetVertex(RectangleVertex.BottomLeft, masterInside);
                s1 = Geometry.GetVertex(RectangleVertex.TopLeft, slave);
                s2 = Geometry.GetVertex(RectangleVertex.BottomLeft, slave);
                if ((mask & SnapEdge.LeftInside) != 0
                    && SegSnap(m1, m2, s1, s2, treshold))
                {
                    slave.X = masterInside.X;
                    edge |= SnapEdge.LeftInside;
                }
                else
                {
                    m1 = Geometry.GetVertex(RectangleVertex.TopRight, masterOutside);
                    m2 = Geometry.GetVertex(RectangleVertex.BottomRight, masterOutside);
                    s1 = Geometry.GetVertex(RectangleVertex.TopLeft, slave);
                    s2 = Geometry.GetVertex(RectangleVertex.BottomLeft, slave);
                    if ((mask & SnapEdge.RightOutside) != 0
                        && SegSnap(m1, m2, s1, s2, treshold))
                    {
                        slave.X = masterOutside.Right;
                        edge |= SnapEdge.RightOutside;
                    }
                    else
                    {
                        m1 = Geometry.GetVertex(RectangleVertex.TopRight, masterInside);
                        m2 = Geometry.GetVertex(RectangleVertex.BottomRight, masterInside);
                        s1 = Geometry.GetVertex(RectangleVertex.TopRight, slave);
                        s2 = Geometry.GetVertex(RectangleVertex.BottomRight, slave);
                        if ((mask & SnapEdge.RightInside) != 0
                            && SegSnap(m1, m2, s1, s2, treshold))
                        {
                            slave.X = masterInside.Right - slave.Width;
                            edge |= SnapEdge.RightInside;
                        }
                    }
                }
            }
            m1 = Geometry.GetVertex(RectangleVertex.TopLeft, masterOutside);
            m2 = Geometry.GetVertex(RectangleVertex.TopRight, masterOutside);
            s1 = Geometry.GetVertex(RectangleVertex.BottomLeft, slave);
            s2 = Geometry.GetVertex(RectangleVertex.BottomRight, slave);
            if ((mask & SnapEdge.TopOutside) != 0
                && SegSnap(m1, m2, s1, s2, treshold))
            {
                slave.Y = masterOutside.Y - slave.Height;
                edge |= SnapEdge.TopOutside;
            }
            else
            {
                m1 = Geometry.GetVertex(RectangleVertex.TopLeft, masterInside);
                m2 = Geometry.GetVertex(RectangleVertex.TopRight, masterInside);
                s1 = Geometry.GetVertex(RectangleVertex.TopLeft, slave);
                s2 = Geometry.GetVertex(RectangleVertex.TopRight, slave);
                if ((mask & SnapEdge.TopInside) != 0
                    && SegSnap(m1, m2, s1, s2, treshold))
                {
                    slave.Y = masterInside.Y;
                    edge |= SnapEdge.TopInside;
                }
                else
                {
                    m1 = Geometry.GetVertex(RectangleVertex.BottomLeft, masterOutside);
                    m2 = Geometry.GetVertex(RectangleVertex.BottomRight, masterOutside);
                    s1 = Geometry.GetVertex(RectangleVertex.TopLeft, slave);
                    s2 = Geometry.GetVertex(RectangleVertex.TopRight, slave);
                    if ((mask & SnapEdge.BottomOutside) != 0
                        && SegSnap(m1, m2, s1, s2, treshold))
                    {
                        slave.Y = masterOutside.Bottom;
                        edge |= SnapEdge.BottomOutside;
                    }
                    else
                    {
                        m1 = Geometry.GetVertex(RectangleVertex.BottomLeft, masterInside);
                        m2 = Geometry.GetVertex(RectangleVertex.BottomRight, masterInside);
                        s1 = Geometry.GetVertex(RectangleVertex.BottomLeft, slave);
                        s2 = Geometry.GetVertex(RectangleVertex.BottomRight, slave);
                        if ((mask & SnapEdge.BottomInside) != 0
                            && SegSnap(m1, m2, s1, s2, treshold))
                        {
                            slave.Y = masterInside.Bottom - slave.Height;
                            edge |= SnapEdge.BottomInside;
                        }
                    }
                }
            }
            return edge;
        }

        static bool SegSnap(Point m1, Point m2, Point s1, Point s2, int treshold)
        {
            Size deplM = Geometry.Deplacement(m1, m2);
            Size deplS1 = Geometry.Deplacement(m1, s1);
            Size deplS2 = Geometry.Deplacement(m1, s2);
            double scal1 = Geometry.ScalarProduct(deplM, deplM);
            double scal2 = Geometry.ScalarProduct(deplM, deplS1);
            // The segments are rejected unless the slave side overlaps the master side along its
            // direction: s1 must start before m2 and s2 must end past m1.
            if (scal2 >= scal1)
            {
                return false;
            }
            if (Geometry.ScalarProduct(deplM, deplS2) <= 0)
            {
                return false;
            }
            //distance s1(s2)-(m1,m2) = |s1^s2|/|m1m2|
            double vp = Geometry.VectorProduct(deplM, deplS1);
            // Squared perpendicular distance of s1 from the master line. Both sides are
            // axis-aligned and parallel, so s2 would give the same value. It is compared with the
            // squared threshold, so a threshold of 7 accepts up to 49.
            double dist = vp * vp / scal1;
            if (dist <= (treshold * treshold))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Subclasses the slave window while AutoSnapping is on, to rewrite its position during a
        /// drag.
        /// </summary>
        class SlaveMoveTracker : NativeWindow
        {
            const int WM_MOVE = 0x0003;
            const int WM_MOVING = 0x0216;
            const int WM_ENTERSIZEMOVE = 0x231;
            FormSnapper snapper;
            Size offset0;

            public SlaveMoveTracker(FormSnapper snapper)
            {
                this.snapper = snapper;
            }

            /// <summary>
            /// Keeps AutoSnapping in step when the handle is released or destroyed from outside the
            /// snapper.
            /// </summary>
            public override void ReleaseHandle()
            {
                snapper.AutoSnapping = false;
                base.ReleaseHandle();
            }

            public override void DestroyHandle()
            {
                snapper.AutoSnapping = false;
                base.DestroyHandle();
            }

            protected override void OnHandleChange()
            {
                base.OnHandleChange();
                // The handle was recreated; switching off and on again attaches the tracker to the
                // new handle.
                if (snapper.AutoSnapping)
                {
                    snapper.AutoSnapping = false;
                    snapper.AutoSnapping = true;
                }
            }
            
            [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
            protected unsafe override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case WM_MOVING:
                        // For WM_MOVING, LParam points to a RECT of four ints (left, top, right,
                        // bottom) holding the proposed window position; rewriting it changes where
                        // the window goes.
                        int* _rect = (int*)(IntPtr)m.LParam;
                        Rectangle rect = Rectangle.FromLTRB(*_rect, *(_rect + 1), *(_rect + 2), *(_rect + 3));
                        // The position comes from the cursor plus the offset recorded at drag
                        // start rather than from the proposed rectangle, so snapping follows where
                        // the user is dragging.
                        Point mLoc = Control.MousePosition + offset0;
                        snapper.OnSlaveMoving(ref mLoc);
                        // Only the location changes; the rectangle keeps its size.
                        rect.Location = mLoc;
                        *_rect = rect.Left;
                        *(_rect + 1) = rect.Top;
                        *(_rect + 2) = rect.Right;
                        *(_rect + 3) = rect.Bottom;
                        m.Result = new IntPtr(1); //we did message editing, so we say window proc about it
                        break;
                    case WM_ENTERSIZEMOVE:
                        // Offset from the cursor to the slave's top-left corner: a slave at
                        // (200,150) with the cursor at (230,160) gives (-30,-10).
                        Point loc1 = snapper.Slave.Location;
                        Point Cur = Control.MousePosition;
                        offset0 = new Size(loc1.X - Cur.X, loc1.Y - Cur.Y);
                        break;
                }
                // Every message, edited or not, still reaches the default processing.
                base.WndProc(ref m);
            }
        }
    }
}
