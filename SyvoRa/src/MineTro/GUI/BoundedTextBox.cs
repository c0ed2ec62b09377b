using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace MineTro.GUI
{
    /// <summary>
    /// A text box for a number between Minimum and Maximum, rounded to Precision decimals. Typed
    /// text is taken on Enter or when the box loses focus; an empty box means null when AcceptNull
    /// is set, otherwise DefaultValue; text that is no number restores the shown value.
    /// </summary>
    public class BoundedTextBox : TextBox
    {
        decimal? value;
        decimal minimum, maximum = 100, defaultValue;
        int precision;

        public event EventHandler ValueChanged;

        public bool AcceptNull { get; set; }

        public decimal Minimum { get { return minimum; } set { minimum = value; } }

        public decimal Maximum { get { return maximum; } set { maximum = value; } }

        public decimal DefaultValue { get { return defaultValue; } set { defaultValue = value; } }

        public int Precision { get { return precision; } set { precision = Math.Max(0, value); } }

        [DefaultValue(null)]
        public decimal? Value
        {
            get { return value; }
            set
            {
                decimal? v = value;
                if (v == null && !AcceptNull)
                    v = defaultValue;
                if (v != null)
                    v = Math.Round(Math.Min(maximum, Math.Max(minimum, v.Value)), precision);
                base.Text = v == null ? "" : v.Value.ToString("F" + precision, CultureInfo.CurrentCulture);
                if (v == this.value)
                    return;
                this.value = v;
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        void Commit()
        {
            decimal v;
            if (Text.Trim().Length == 0)
                Value = null;
            else if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out v))
                Value = v;
            else
                Value = value;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                Commit();
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            Commit();
            base.OnLeave(e);
        }
    }
}
