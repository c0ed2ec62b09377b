// Stand-in for FarsiLibrary.Win's FAMonthView: a month view over the WinForms MonthCalendar.
using System;
using System.Windows.Forms;

namespace FarsiLibrary.Win.Enums
{
    public enum ThemeTypes { Office2003 }
}

namespace FarsiLibrary.Win.Controls
{
    public class FAMonthView : Control
    {
        private readonly MonthCalendar calendar = new MonthCalendar();
        private DateTime value = DateTime.Today;

        public FAMonthView()
        {
            calendar.MaxSelectionCount = 1;
            calendar.DateChanged += delegate(object s, DateRangeEventArgs e)
            {
                value = e.Start.Date + value.TimeOfDay;
                if (SelectedDateTimeChanged != null) SelectedDateTimeChanged(this, EventArgs.Empty);
            };
            Size = calendar.Size;
            calendar.Dock = DockStyle.Fill;
            Controls.Add(calendar);
        }

        public event EventHandler SelectedDateTimeChanged;
        public bool IsNull { get; set; }
        public FarsiLibrary.Win.Enums.ThemeTypes Theme { get; set; }

        public DateTime SelectedDateTime
        {
            get { return value; }
            set { this.value = value; calendar.SetDate(value); }
        }
    }
}
