/*
 * Lets availability be given either as a number of days per week (0 to 7 in the spinner) or as
 * specific weekdays. Each radio button's CheckedChanged enables only its own inputs, so the choice
 * that is not selected stays disabled.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
    public partial class AvailabilityControl : System.Windows.Forms.UserControl
    {
        public AvailabilityControl()
        {
            InitializeComponent();
        }

        private void radioButtonAvailableTheFollowingDays_CheckedChanged(object sender, System.EventArgs e)
        {
            // All seven day boxes follow this radio button's checked state in one chained
            // assignment.
            this.checkBoxDayFriday.Enabled = this.checkBoxDaySaturday.Enabled = this.checkBoxDayThursday.Enabled = this.checkBoxDayWednesday.Enabled = this.checkBoxMonday.Enabled = this.checkBoxSunday.Enabled = this.checkBoxTuesday.Enabled = this.radioButtonAvailableTheFollowingDays.Checked;
        }

        private void radioButtonDaysPerWeekAvailable_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownDaysPerWeekAvailable.Enabled = this.radioButtonDaysPerWeekAvailable.Checked;
        }
    }
}
