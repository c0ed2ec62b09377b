using System;
using System.Globalization;
using System.Windows.Forms;
using ZendeRel.Parsers;

namespace ZendeRel.Controls
{
    /// <summary>
    /// A text box for a number between Minimum and Maximum, rounded to Precision decimals. An
    /// empty box means null where AcceptNull is set, else DefaultValue. The text is read when
    /// the box is left or Return is pressed.
    /// </summary>
    public class NumTextBox : TextBox
    {
        decimal? value;
        decimal minimum;
        decimal maximum = 100;
        int precision;

        public event EventHandler ValueChanged;

        public bool AcceptNull { get; set; }

        public decimal DefaultValue { get; set; }

        public decimal Minimum
        {
            get { return minimum; }
            set { minimum = value; Value = this.value; }
        }

        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; Value = this.value; }
        }

        public int Precision
        {
            get { return precision; }
            set { precision = Math.Max(0, Math.Min(28, value)); Value = this.value; }
        }

        public decimal? Value
        {
            get { return value; }
            set
            {
                if (value != null)
                    value = Math.Round(Math.Max(minimum, Math.Min(maximum, value.Value)), precision);
                Text = value == null ? "" : value.Value.ToString("F" + precision, CultureInfo.CurrentCulture);
                if (this.value == value)
                    return;
                this.value = value;
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Takes the typed text as the value; text that is no number is undone.</summary>
        public void Commit()
        {
            decimal d;
            if (Text.Trim().Length == 0)
                Value = AcceptNull ? (decimal?)null : DefaultValue;
            else if (NumberParser.TryParse(Text, out d))
                Value = d;
            else
                Value = value;
        }

        protected override void OnLeave(EventArgs e)
        {
            Commit();
            base.OnLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Commit();
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Only what a number can hold gets typed.
            char c = e.KeyChar;
            if (!char.IsControl(c) && !char.IsDigit(c) && "+-.,".IndexOf(c) < 0)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
