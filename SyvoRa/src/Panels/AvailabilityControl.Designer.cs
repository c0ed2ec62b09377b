namespace SyvoRa.Panels
{
    partial class AvailabilityControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::SyvoRa.Panels.AvailabilityControl));
            this.radioButtonDaysPerWeekAvailable = new System.Windows.Forms.RadioButton();
            this.numericUpDownDaysPerWeekAvailable = new System.Windows.Forms.NumericUpDown();
            this.radioButtonAvailableTheFollowingDays = new System.Windows.Forms.RadioButton();
            this.checkBoxSunday = new System.Windows.Forms.CheckBox();
            this.checkBoxMonday = new System.Windows.Forms.CheckBox();
            this.checkBoxTuesday = new System.Windows.Forms.CheckBox();
            this.checkBoxDayWednesday = new System.Windows.Forms.CheckBox();
            this.checkBoxDayThursday = new System.Windows.Forms.CheckBox();
            this.checkBoxDayFriday = new System.Windows.Forms.CheckBox();
            this.checkBoxDaySaturday = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDaysPerWeekAvailable)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonDaysPerWeekAvailable
            // 
            this.radioButtonDaysPerWeekAvailable.AccessibleDescription = null;
            this.radioButtonDaysPerWeekAvailable.AccessibleName = null;
            resources.ApplyResources(this.radioButtonDaysPerWeekAvailable, "radioButtonDaysPerWeekAvailable");
            this.radioButtonDaysPerWeekAvailable.BackgroundImage = null;
            this.radioButtonDaysPerWeekAvailable.Font = null;
            this.radioButtonDaysPerWeekAvailable.Name = "radioButtonDaysPerWeekAvailable";
            this.radioButtonDaysPerWeekAvailable.TabStop = true;
            this.radioButtonDaysPerWeekAvailable.UseVisualStyleBackColor = true;
            this.radioButtonDaysPerWeekAvailable.CheckedChanged += new System.EventHandler(this.radioButtonDaysPerWeekAvailable_CheckedChanged);
            // 
            // numericUpDownDaysPerWeekAvailable
            // 
            this.numericUpDownDaysPerWeekAvailable.AccessibleDescription = null;
            this.numericUpDownDaysPerWeekAvailable.AccessibleName = null;
            resources.ApplyResources(this.numericUpDownDaysPerWeekAvailable, "numericUpDownDaysPerWeekAvailable");
            this.numericUpDownDaysPerWeekAvailable.Font = null;
            this.numericUpDownDaysPerWeekAvailable.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDownDaysPerWeekAvailable.Name = "numericUpDownDaysPerWeekAvailable";
            // 
            // radioButtonAvailableTheFollowingDays
            // 
            this.radioButtonAvailableTheFollowingDays.AccessibleDescription = null;
            this.radioButtonAvailableTheFollowingDays.AccessibleName = null;
            resources.ApplyResources(this.radioButtonAvailableTheFollowingDays, "radioButtonAvailableTheFollowingDays");
            this.radioButtonAvailableTheFollowingDays.BackgroundImage = null;
            this.radioButtonAvailableTheFollowingDays.Font = null;
            this.radioButtonAvailableTheFollowingDays.Name = "radioButtonAvailableTheFollowingDays";
            this.radioButtonAvailableTheFollowingDays.TabStop = true;
            this.radioButtonAvailableTheFollowingDays.UseVisualStyleBackColor = true;
            this.radioButtonAvailableTheFollowingDays.CheckedChanged += new System.EventHandler(this.radioButtonAvailableTheFollowingDays_CheckedChanged);
            // 
            // checkBoxSunday
            // 
            this.checkBoxSunday.AccessibleDescription = null;
            this.checkBoxSunday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxSunday, "checkBoxSunday");
            this.checkBoxSunday.BackgroundImage = null;
            this.checkBoxSunday.Font = null;
            this.checkBoxSunday.Name = "checkBoxSunday";
            this.checkBoxSunday.UseVisualStyleBackColor = true;
            // 
            // checkBoxMonday
            // 
            this.checkBoxMonday.AccessibleDescription = null;
            this.checkBoxMonday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxMonday, "checkBoxMonday");
            this.checkBoxMonday.BackgroundImage = null;
            this.checkBoxMonday.Font = null;
            this.checkBoxMonday.Name = "checkBoxMonday";
            this.checkBoxMonday.UseVisualStyleBackColor = true;
            // 
            // checkBoxTuesday
            // 
            this.checkBoxTuesday.AccessibleDescription = null;
            this.checkBoxTuesday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxTuesday, "checkBoxTuesday");
            this.checkBoxTuesday.BackgroundImage = null;
            this.checkBoxTuesday.Font = null;
            this.checkBoxTuesday.Name = "checkBoxTuesday";
            this.checkBoxTuesday.UseVisualStyleBackColor = true;
            // 
            // checkBoxDayWednesday
            // 
            this.checkBoxDayWednesday.AccessibleDescription = null;
            this.checkBoxDayWednesday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxDayWednesday, "checkBoxDayWednesday");
            this.checkBoxDayWednesday.BackgroundImage = null;
            this.checkBoxDayWednesday.Font = null;
            this.checkBoxDayWednesday.Name = "checkBoxDayWednesday";
            this.checkBoxDayWednesday.UseVisualStyleBackColor = true;
            // 
            // checkBoxDayThursday
            // 
            this.checkBoxDayThursday.AccessibleDescription = null;
            this.checkBoxDayThursday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxDayThursday, "checkBoxDayThursday");
            this.checkBoxDayThursday.BackgroundImage = null;
            this.checkBoxDayThursday.Font = null;
            this.checkBoxDayThursday.Name = "checkBoxDayThursday";
            this.checkBoxDayThursday.UseVisualStyleBackColor = true;
            // 
            // checkBoxDayFriday
            // 
            this.checkBoxDayFriday.AccessibleDescription = null;
            this.checkBoxDayFriday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxDayFriday, "checkBoxDayFriday");
            this.checkBoxDayFriday.BackgroundImage = null;
            this.checkBoxDayFriday.Font = null;
            this.checkBoxDayFriday.Name = "checkBoxDayFriday";
            this.checkBoxDayFriday.UseVisualStyleBackColor = true;
            // 
            // checkBoxDaySaturday
            // 
            this.checkBoxDaySaturday.AccessibleDescription = null;
            this.checkBoxDaySaturday.AccessibleName = null;
            resources.ApplyResources(this.checkBoxDaySaturday, "checkBoxDaySaturday");
            this.checkBoxDaySaturday.BackgroundImage = null;
            this.checkBoxDaySaturday.Font = null;
            this.checkBoxDaySaturday.Name = "checkBoxDaySaturday";
            this.checkBoxDaySaturday.UseVisualStyleBackColor = true;
            // 
            // AvailabilityControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.checkBoxDaySaturday);
            this.Controls.Add(this.checkBoxDayFriday);
            this.Controls.Add(this.checkBoxDayThursday);
            this.Controls.Add(this.checkBoxDayWednesday);
            this.Controls.Add(this.checkBoxTuesday);
            this.Controls.Add(this.checkBoxMonday);
            this.Controls.Add(this.checkBoxSunday);
            this.Controls.Add(this.radioButtonAvailableTheFollowingDays);
            this.Controls.Add(this.numericUpDownDaysPerWeekAvailable);
            this.Controls.Add(this.radioButtonDaysPerWeekAvailable);
            this.Font = null;
            this.Name = "AvailabilityControl";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDaysPerWeekAvailable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonDaysPerWeekAvailable;
        private System.Windows.Forms.NumericUpDown numericUpDownDaysPerWeekAvailable;
        private System.Windows.Forms.RadioButton radioButtonAvailableTheFollowingDays;
        private System.Windows.Forms.CheckBox checkBoxSunday;
        private System.Windows.Forms.CheckBox checkBoxMonday;
        private System.Windows.Forms.CheckBox checkBoxTuesday;
        private System.Windows.Forms.CheckBox checkBoxDayWednesday;
        private System.Windows.Forms.CheckBox checkBoxDayThursday;
        private System.Windows.Forms.CheckBox checkBoxDayFriday;
        private System.Windows.Forms.CheckBox checkBoxDaySaturday;

    }
}
