/*
 * Draws a horizontal or vertical slider with tick marks and a thumb, and lets mouse clicks, drags
 * and keys set an integer Value that is always clamped to Minimum..Maximum. PositionOf and ValueAt
 * convert between values and pixel offsets along a track inset from both ends, and painting and
 * input share them so the thumb lands where the mouse put it. Every change to the bounds re-clamps
 * Value, which repaints and raises ValueChanged only when it moves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>
    /// A slim slider over the integers Minimum..Maximum. The Decimal* properties show the same
    /// scale divided by 10^DecimalPrecision, e.g. 20..100 with precision 2 is 0.20..1.00.
    /// </summary>
    public class ThinTrackBar : Control
    {
        /// <summary>
        /// Pixels left free at each end of the track, so the thumb at either bound stays inside the
        /// control.
        /// </summary>
        const int Inset = 6;
        int minimum;
        int maximum = 10;
        int value;
        int decimalPrecision;
        int maxMarkers = 11;
        bool vertical;

        public ThinTrackBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Size = new Size(100, 20);
        }

        public event EventHandler ValueChanged;

        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                // Raising the minimum past the maximum drags the maximum with it; reassigning
                // Value then re-clamps, e.g. min 0, max 10, value 3 and Minimum = 5 moves Value to
                // 5 and raises ValueChanged.
                if (maximum < value)
                    maximum = value;
                Value = this.value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                // Mirror of Minimum: lowering the maximum below the minimum pulls the minimum down
                // too.
                if (minimum > value)
                    minimum = value;
                Value = this.value;
                Invalidate();
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                // Clamp first, so an out-of-range input such as a drag past the end settles on the
                // nearest bound.
                value = Math.Max(minimum, Math.Min(maximum, value));
                if (this.value == value)
                    return;
                this.value = value;
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        public int DecimalPrecision
        {
            get { return decimalPrecision; }
            set
            {
                // Precision only rescales the Decimal* views; the stored integers are not touched.
                if (value < 0 || value > 10)
                    throw new ArgumentOutOfRangeException("value");
                decimalPrecision = value;
            }
        }

        decimal Scale
        {
            get
            {
                // Computes 10^DecimalPrecision in decimal, e.g. precision 2 gives 100.
                decimal s = 1;
                for (int i = 0; i < decimalPrecision; i++)
                    s *= 10;
                return s;
            }
        }

        int ToInt(decimal d)
        {
            // Math.Round on decimal rounds halves to even, so 0.245 at precision 2 becomes 24 and
            // 0.255 becomes 26; a product beyond the int range throws OverflowException on the
            // cast.
            return (int)Math.Round(d * Scale);
        }

        /// <summary>
        /// Derived from the integer properties, so the designer does not save them separately.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal DecimalMinimum
        {
            get { return minimum / Scale; }
            set { Minimum = ToInt(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal DecimalMaximum
        {
            get { return maximum / Scale; }
            set { Maximum = ToInt(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal DecimalValue
        {
            get { return value / Scale; }
            set { Value = ToInt(value); }
        }

        /// <summary>At most this many tick marks are drawn.</summary>
        public int MaxMarkers
        {
            get { return maxMarkers; }
            set { maxMarkers = Math.Max(0, value); Invalidate(); }
        }

        public bool Vertical
        {
            get { return vertical; }
            set { vertical = value; Invalidate(); }
        }

        int TrackLength
        {
            // At least 1 so ValueAt never divides by zero on a very small control.
            get { return Math.Max(1, (vertical ? Height : Width) - 2 * Inset); }
        }

        /// <summary>Offset along the track of a value; a vertical bar has its minimum at the bottom.</summary>
        int PositionOf(int v)
        {
            // A zero range (Minimum equal to Maximum) is treated as 1 to avoid dividing by zero;
            // the long product avoids int overflow. Example: 0..10 on a 100-pixel-wide bar gives a
            // track of 88, so value 5 maps to 6 + 44 = 50; on a vertical bar 100 high, value 0
            // maps to 94, the bottom.
            int range = Math.Max(1, maximum - minimum);
            int pos = (int)((long)(v - minimum) * TrackLength / range);
            return Inset + (vertical ? TrackLength - pos : pos);
        }

        int ValueAt(Point p)
        {
            // Inverse of PositionOf: x = 50 on that 0..10 bar gives pos 44 and value round(440 /
            // 88) = 5; points beyond the track give out-of-range values that the Value setter
            // clamps.
            int pos = (vertical ? TrackLength - (p.Y - Inset) : p.X - Inset);
            return minimum + (int)Math.Round((double)pos * (maximum - minimum) / TrackLength);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Midpoint across the thin dimension, where the track line runs.
            int mid = (vertical ? Width : Height) / 2;
            Pen line = Enabled ? SystemPens.ControlDarkDark : SystemPens.ControlDark;
            Point a = vertical ? new Point(mid, Inset) : new Point(Inset, mid);
            Point b = vertical ? new Point(mid, Inset + TrackLength) : new Point(Inset + TrackLength, mid);
            g.DrawLine(line, a, b);
            int range = maximum - minimum;
            // Ticks are spread evenly over the range: 0..100 with MaxMarkers 11 draws one every
            // 10; a range of 0 gives one mark, which the marks > 1 test skips, so nothing is
            // drawn.
            int marks = Math.Min(maxMarkers, range + 1);
            for (int i = 0; i < marks && marks > 1; i++)
            {
                int p = PositionOf(minimum + (int)((long)range * i / (marks - 1)));
                if (vertical)
                    g.DrawLine(SystemPens.ControlDark, mid + 3, p, mid + 5, p);
                else
                    g.DrawLine(SystemPens.ControlDark, p, mid + 3, p, mid + 5);
            }
            int t = PositionOf(value);
            // The thumb is 5 pixels long, centred on the value's position, and 10 pixels across
            // the track.
            Rectangle thumb = vertical ? new Rectangle(mid - 5, t - 2, 10, 5) : new Rectangle(t - 2, mid - 5, 5, 10);
            g.FillRectangle(Enabled ? SystemBrushes.Highlight : SystemBrushes.ControlDark, thumb);
            if (Focused)
                ControlPaint.DrawFocusRectangle(g, ClientRectangle);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Takes focus so the keyboard then moves this bar.
            Focus();
            if (e.Button == MouseButtons.Left)
                Value = ValueAt(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Dragging with the left button held keeps the thumb under the mouse.
            if (e.Button == MouseButtons.Left)
                Value = ValueAt(e.Location);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                // Arrow keys would otherwise move focus between controls; claiming them routes
                // them to OnKeyDown.
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // PageUp and PageDown step a tenth of the range, at least 1; e.g. 0..25 steps 2.
            int page = Math.Max(1, (maximum - minimum) / 10);
            switch (e.KeyCode)
            {
                case Keys.Left: case Keys.Down: Value -= 1; break;
                case Keys.Right: case Keys.Up: Value += 1; break;
                case Keys.PageDown: Value -= page; break;
                case Keys.PageUp: Value += page; break;
                case Keys.Home: Value = minimum; break;
                case Keys.End: Value = maximum; break;
                // Other keys return before Handled is set, leaving them to default processing.
                default: return;
            }
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints so the focus rectangle drawn in OnPaint appears or disappears.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
