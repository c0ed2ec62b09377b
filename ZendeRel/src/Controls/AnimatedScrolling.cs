using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ZendeRel.Controls {
    /// <summary>
    /// Provides smooth scrolling by means of animation.
    /// Smooth scrolling is achieved, 
    /// by taking a snapshot of the scrolled area, 
    /// then scrolling, and then drawing the snapshot again in each iteration of the
    /// scrolling process.
    /// The algorithms expect clean overpainting of the scrolled area.
    /// For best results you should override double buffering in the control.
    /// </summary>
    public class AnimatedScrolling {
        /// <summary>
        /// Only CreateGraphics, RectangleToScreen, Width and Height of the control are used, so the
        /// snapshot always has the control's full size.
        /// </summary>
        private Control control;
        private OnPaintDelegate paint;
        /// <summary>
        /// Always at least 1, since the constructor raises smaller values to 1; a step of zero
        /// would never end the animation loop.
        /// </summary>
        private int pps = 1; // pixels per step

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="control">The control to scroll. Must not be null.</param>
        /// <param name="paint">A delegate to paint the scrolled area. Must not be null.</param>
        public AnimatedScrolling(Control control, OnPaintDelegate paint) {
            this.control = control;
            this.paint = paint;
            // The fields are assigned before the check, but the constructor throws, so no instance
            // with a null control or delegate escapes.
            if (control == null || paint == null) {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="control">The control to scroll. Must not be null.</param>
        /// <param name="paint">A delegate to paint the scrolled area. Must not be null.</param>
        /// <param name="pps">The number of pixels to scroll per animation step.</param>
        public AnimatedScrolling(Control control, OnPaintDelegate paint, int pps)
            : this(control, paint) {
            if (pps < 1) {
                pps = 1;
            }
            this.pps = pps;
        }

        // Creates a snapshot of the specified area
        private Bitmap Snapshot(Rectangle area) {
            // The bitmap covers the whole control, not just the area, so snapshot pixels keep
            // their control coordinates and can be drawn at an offset of 0 on x.
            Bitmap result = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(result)) {
                // The paint delegate gets the area as clip rectangle, so it is expected to draw
                // the content as it looks after scrolling.
                using (PaintEventArgs ev = new PaintEventArgs(g, area)) {
                    paint(ev);
                }
            }
            return result;
        }

        /// <summary>
        /// Scrolls the area down with animation.
        /// </summary>
        /// <param name="area">The area to scroll.</param>
        public void MoveDown(Rectangle area) {
            MoveDown(area, area.Height);
        }

        /// <summary>
        /// Scrolls the area down with animation.
        /// </summary>
        /// <param name="area">The area to scroll.</param>
        /// <param name="dPix">The distance to scroll in pixels.</param>
        public void MoveDown(Rectangle area, int dPix) {
            // Scrolling further than the area height would shift snapshot content out of the clip,
            // so the distance is clamped to the height.
            if (dPix > area.Height) {
                dPix = area.Height;
            }

            using (Bitmap snapshot = this.Snapshot(area)) {
                using (Graphics g = control.CreateGraphics()) {
                    g.Clip = new Region(area);
                    Rectangle rr;                    
                    // The distance is walked in steps of pps; when dPix is not a multiple of pps
                    // the last partial step is skipped, e.g. dPix 10 with pps 3 stops at 9.
                    for (int iPix = pps; iPix <= dPix; iPix += pps) {
                        rr = new Rectangle(
                            area.X, area.Y + iPix - pps, 
                            area.Width, area.Height);
                        
                        // CopyFromScreen takes screen coordinates for the source, while the
                        // destination stays in control coordinates.
                        rr = control.RectangleToScreen(rr);
                        // Moves what is currently on screen pps pixels down; the region clip keeps
                        // the copy from spilling below the area.
                        g.CopyFromScreen(
                            rr.Location, 
                            new Point(area.X, area.Y + iPix), rr.Size);
                        
                        Region saved = g.Clip;
                        // The strip of iPix pixels uncovered at the top is refilled from the
                        // snapshot, whose lower part slides in first, e.g. dPix 30, iPix 10 draws
                        // at y offset -20.
                        g.Clip = new Region(new Rectangle(area.X, area.Y, area.Width, iPix));
                        g.DrawImageUnscaled(snapshot, 0 , -(dPix - iPix));
                        g.Clip = saved;
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the area up with animation.
        /// </summary>
        /// <param name="area">The area to scroll.</param>
        public void MoveUp(Rectangle area) {
            MoveUp(area, area.Height);
        }

        /// <summary>
        /// Scrolls the area up with animation.
        /// </summary>
        /// <param name="area">The area to scroll.</param>
        /// <param name="dPix">The distance to scroll in pixels.</param>
        public void MoveUp(Rectangle area, int dPix) {
            // Clamped for the same reason as in MoveDown.
            if (dPix > area.Height) {
                dPix = area.Height;
            }

            using (Bitmap snapshot = this.Snapshot(area)) {
                using (Graphics g = control.CreateGraphics()) {
                    g.Clip = new Region(area);
                    
                    Rectangle rr;
                    for (int iPix = pps; iPix <= dPix; iPix += pps) {
                        // The source starts pps pixels below the area top and shrinks by one step
                        // each iteration, because the part filled from the snapshot at the bottom
                        // does not need copying.
                        rr = new Rectangle(
                            area.X, area.Y + pps,
                            area.Width, dPix - iPix);
                        rr = this.control.RectangleToScreen(rr);
                        g.CopyFromScreen(rr.Location, area.Location, rr.Size);

                        Region saved = g.Clip;
                        // The clip starts at the boundary between old content and snapshot, so
                        // only the bottom strip is overwritten from the snapshot.
                        g.Clip = new Region(new Rectangle(area.X, area.Y + dPix - iPix, area.Width, control.Height));
                        // The snapshot is drawn shifted down by the distance still left to scroll
                        // and arrives at offset 0 on the last full step.
                        g.DrawImageUnscaled(snapshot, 0, dPix - iPix);
                        g.Clip = saved;
                    }
                }
            }
        }
    }
}
