using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MineTro.Datas;

namespace MineTro.GUI
{
    /// <summary>
    /// An overview of a map view: the whole map shrunk to fit, with the part the view shows
    /// framed. Clicking or dragging in it scrolls the view there.
    /// </summary>
    public class NavigatorView : Control
    {
        /// <summary>
        /// The view this overview follows. Handlers are kept on its Paint and Disposed events and
        /// moved whenever the view is replaced.
        /// </summary>
        NovaView view;
        /// <summary>
        /// Map area drawn, and the scale it is drawn at, as of the last paint. MoveView relies on
        /// both to turn a click into a map point.
        /// </summary>
        RectangleF shown;
        float scale = 1;

        public NavigatorView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Size = new Size(240, 180);
            BackColor = SystemColors.AppWorkspace;
        }

        public NovaView View
        {
            get { return view; }
            set
            {
                if (view == value) return;
                // The old view is unhooked so it no longer repaints this control or clears View
                // when it goes.
                if (view != null) { view.Paint -= ViewPainted; view.Disposed -= ViewGone; }
                view = value;
                if (view != null) { view.Paint += ViewPainted; view.Disposed += ViewGone; }
                Invalidate();
            }
        }

        /// <summary>
        /// Each paint of the view may have scrolled, zoomed or changed the map, so the overview
        /// redraws with it.
        /// </summary>
        void ViewPainted(object sender, PaintEventArgs e) { Invalidate(); }

        /// <summary>
        /// Setting View to null also unhooks both handlers from the disposed view.
        /// </summary>
        void ViewGone(object sender, EventArgs e) { View = null; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            NMMap map = view == null ? null : view.Document;
            if (map != null)
            {
                view.EnsureLayout();
                RectangleF area = view.VisibleArea;
                // The visible area is included so the red frame stays inside even when the view is
                // scrolled beyond the map.
                shown = RectangleF.Union(MapLayout.Bounds(map), area);
                shown.Inflate(10, 10);
                // The smaller ratio lets both sides fit. For example, a 240×180 client and a
                // 480×240 area give min(0.5, 0.75) = 0.5.
                scale = Math.Min(ClientSize.Width / shown.Width, ClientSize.Height / shown.Height);
                // The map is centred in the control.
                shown.Inflate((ClientSize.Width / scale - shown.Width) / 2, (ClientSize.Height / scale - shown.Height) / 2);
                GraphicsState state = g.Save();
                g.ScaleTransform(scale, scale);
                g.TranslateTransform(-shown.X, -shown.Y);
                MapPainter.Draw(g, map, shown, null);
                // A width of 2/scale keeps the frame 2 pixels thick at any scale.
                using (Pen p = new Pen(Color.Red, 2 / scale)) g.DrawRectangle(p, area.X, area.Y, area.Width, area.Height);
                g.Restore(state);
            }
            base.OnPaint(e);
        }

        void MoveView(Point p)
        {
            if (view == null || view.Document == null) return;
            // This undoes the paint transform (divide by scale, then add the area origin). Before
            // the first paint, scale is 1 and the area is empty.
            view.CenterOn(new PointF(p.X / scale + shown.X, p.Y / scale + shown.Y));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) MoveView(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left) MoveView(e.Location);
        }
    }
}
