using System;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>
    /// Edits the time of day of Value with up and down keys or arrows; IsNull shows it blank.
    /// </summary>
    public class TimeEditor : DateTimePicker
    {
        bool isNull;
        bool showSeconds;
        bool readOnly;

        public TimeEditor()
        {
            Format = DateTimePickerFormat.Custom;
            ShowUpDown = true;
            UpdateFormat();
        }

        void UpdateFormat()
        {
            CustomFormat = isNull ? " " : showSeconds ? "HH:mm:ss" : "HH:mm";
        }

        public bool ShowSeconds
        {
            get { return showSeconds; }
            set { showSeconds = value; UpdateFormat(); }
        }

        public bool IsNull
        {
            get { return isNull; }
            set { isNull = value; UpdateFormat(); }
        }

        /// <summary>Value, or null while IsNull.</summary>
        public DateTime? NullableValue
        {
            get { return isNull ? (DateTime?)null : Value; }
            set
            {
                IsNull = value == null;
                if (value != null)
                    Value = value.Value;
            }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; Enabled = !value; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // A time picked by the user shows again.
            if (isNull && Focused)
                IsNull = false;
            base.OnValueChanged(eventargs);
        }
    }
}
