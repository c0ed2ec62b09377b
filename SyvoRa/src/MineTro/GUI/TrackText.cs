/*
 * Edits one decimal value through a track bar and a text box kept in step. All input goes through
 * the Value setter: it clamps the value to the range, rounds it to Precision decimals, and raises
 * ValueChanged only when the stored value actually changes. UpdateControls then pushes the value
 * into both child controls. The track bar works in integers scaled by 10^Precision. The updating
 * flag stops UpdateControls' own writes to the track bar from flowing back into Value. Typed text
 * takes effect on leaving the box or pressing Enter.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MineTro.GUI
{
    /// <summary>
    /// A track bar with a text box beside it for the exact number. Value stays within Minimum
    /// and Maximum, rounded to Precision decimals; MaxMarkers is the count of tick marks.
    /// </summary>
    public class TrackText : UserControl
    {
        readonly TrackBar track = new TrackBar();
        readonly TextBox text = new TextBox();
        decimal minimum, maximum = 100, value;
        int precision, maxMarkers = 11;
        bool updating;

        public event EventHandler ValueChanged;

        public TrackText()
        {
            text.Dock = DockStyle.Right;
            text.Width = 48;
            text.TextAlign = HorizontalAlignment.Right;
            text.Leave += delegate { CommitText(); };
            text.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) CommitText(); };
            track.Dock = DockStyle.Fill;
            track.AutoSize = false;
            track.TickStyle = TickStyle.BottomRight;
            // Track positions are scaled integers. For example, with Precision 1, position 37
            // becomes 3.7.
            track.ValueChanged += delegate { if (!updating) Value = track.Value / Factor; };
            Controls.Add(track);
            Controls.Add(text);
            Height = 32;
            UpdateControls();
        }

        /// <summary>
        /// For example, Precision 2 gives 100, so the range 0..1 maps to track positions 0..100.
        /// </summary>
        decimal Factor { get { return (decimal)Math.Pow(10, precision); } }

        public decimal Minimum
        {
            get { return minimum; }
            // Pulling maximum up keeps the range from becoming empty. Reassigning the current
            // value clamps it into the new range and may raise ValueChanged.
            set { minimum = value; if (maximum < value) maximum = value; Value = this.value; UpdateControls(); }
        }

        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; if (minimum > value) minimum = value; Value = this.value; UpdateControls(); }
        }

        public int Precision
        {
            get { return precision; }
            set { precision = Math.Max(0, value); Value = this.value; UpdateControls(); }
        }

        public int MaxMarkers
        {
            get { return maxMarkers; }
            set { maxMarkers = value; UpdateControls(); }
        }

        public decimal Value
        {
            get { return value; }
            set
            {
                // For example, with range 0..10 and Precision 1, an input of 12.345 is clamped to
                // 10 and an input of 3.46 becomes 3.5.
                decimal v = Math.Round(Math.Min(maximum, Math.Max(minimum, value)), precision);
                if (v == this.value)
                {
                    // The controls are still refreshed here, so typed text such as "3.50" is
                    // redisplayed in its formatted form even when the value is unchanged.
                    UpdateControls();
                    return;
                }
                this.value = v;
                UpdateControls();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        void CommitText()
        {
            decimal v;
            if (decimal.TryParse(text.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out v))
                Value = v;
            else
                UpdateControls();
        }

        void UpdateControls()
        {
            updating = true;
            try
            {
                int min = (int)(minimum * Factor), max = (int)(maximum * Factor);
                // Minimum is first set no higher than the old Maximum, then Maximum is set, then
                // Minimum again. This keeps minimum at or below maximum at every step, whether the
                // range moves up or down.
                track.Minimum = Math.Min(min, track.Maximum);
                track.Maximum = max;
                track.Minimum = min;
                // For example, positions 0..1000 with 11 markers give one tick every 100. A
                // MaxMarkers of 1 or less, or a tiny range, still yields a frequency of at least
                // 1.
                track.TickFrequency = Math.Max(1, (max - min) / Math.Max(1, maxMarkers - 1));
                track.LargeChange = track.TickFrequency;
                track.Value = Math.Min(max, Math.Max(min, (int)(value * Factor)));
                text.Text = value.ToString("F" + precision, CultureInfo.CurrentCulture);
            }
            finally
            {
                updating = false;
            }
        }
    }
}
