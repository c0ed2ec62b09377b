/*
 * Draws a horizontal hue gradient with a marker, and lets the user set an angle by clicking or
 * dragging on it. Each mouse press or left-button drag turns the pointer's x position into an
 * angle through Track and assigns it to Angle. The Angle setter wraps the value into [0, 2π), then
 * repaints and raises AngleChanged, but only when the value actually changes. OnPaint draws the
 * marker back at the x position that matches the angle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MineTro.GUI
{
    /// <summary>
    /// Picks the start angle of the rainbow colouring: a strip of the hue circle with a marker;
    /// a click or drag moves the marker. Angle is in radians, DegreeAngle the same in degrees.
    /// </summary>
    public class RainbowSlider : Control
    {
        /// <summary>
        /// Current angle in radians; the Angle setter keeps it within [0, 2π).
        /// </summary>
        double angle;

        public event EventHandler AngleChanged;

        public RainbowSlider()
        {
            // Double-buffered user painting, redrawn on resize so the gradient and marker follow
            // the width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(150, 20);
        }

        public double Angle
        {
            get { return angle; }
            set
            {
                // Wraps any value into [0, 2π): −π/2 stays −π/2 after %, then +2π gives 3π/2.
                // Setting the value it already holds returns early, so no repaint or event
                // happens.
                double a = value % (2 * Math.PI);
                if (a < 0)
                    a += 2 * Math.PI;
                if (a == angle)
                    return;
                angle = a;
                Invalidate();
                if (AngleChanged != null)
                    AngleChanged(this, EventArgs.Empty);
            }
        }

        public int DegreeAngle
        {
            // Rounded to whole degrees, so 1 radian reads as 57; setting 360 goes through Angle
            // and wraps to 0.
            get { return (int)Math.Round(angle * 180 / Math.PI); }
            set { Angle = value * Math.PI / 180; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // One pixel smaller than the control so the outline drawn with DrawRectangle stays
            // inside.
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width < 2 || r.Height < 2)
                return;
            using (LinearGradientBrush b = new LinearGradientBrush(r, Color.Red, Color.Red, 0f))
            {
                // Seven stops at 0, 1/6, …, 1 with hues 0, 60, …, 360; Hue(360) falls in sector 0
                // again, so the strip ends red as it began.
                ColorBlend blend = new ColorBlend(7);
                for (int i = 0; i < 7; i++)
                {
                    blend.Positions[i] = i / 6f;
                    blend.Colors[i] = Hue(i * 60);
                }
                b.InterpolationColors = blend;
                e.Graphics.FillRectangle(b, r);
            }
            if (!Enabled)
                using (Brush veil = new SolidBrush(Color.FromArgb(160, SystemColors.Control)))
                    e.Graphics.FillRectangle(veil, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
            // Linear map from angle to pixel: π on a 150-wide control (r.Width 149) gives x = 74.
            int x = (int)(angle / (2 * Math.PI) * r.Width);
            e.Graphics.DrawRectangle(Pens.Black, x - 2, 0, 4, r.Height);
            e.Graphics.DrawRectangle(Pens.White, x - 1, 1, 2, r.Height - 2);
        }

        /// <summary>
        /// The sector picks which RGB channel ramps, and f scales the position inside the 60-degree
        /// sector to 0..255. For 90 degrees: sector 1, f = 127, colour (128, 255, 0).
        /// </summary>
        static Color Hue(int degrees)
        {
            int sector = degrees / 60 % 6;
            int f = (int)(255 * (degrees % 60) / 60.0);
            switch (sector)
            {
                case 0: return Color.FromArgb(255, f, 0);
                case 1: return Color.FromArgb(255 - f, 255, 0);
                case 2: return Color.FromArgb(0, 255, f);
                case 3: return Color.FromArgb(0, 255 - f, 255);
                case 4: return Color.FromArgb(f, 0, 255);
                default: return Color.FromArgb(255, 0, 255 - f);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Track(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                Track(e);
        }

        void Track(MouseEventArgs e)
        {
            // The pointer x is clamped to 0..Width−1, so dragging past either end pins the angle.
            // With Width 150, X 75 gives 75·2π/150 = π, and the right edge gives just under 2π.
            if (e.Button == MouseButtons.Left && Width > 1)
                Angle = Math.Min(Width - 1, Math.Max(0, e.X)) * 2 * Math.PI / Width;
        }
    }
}
