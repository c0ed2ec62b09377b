/*
 * Shows and edits task fields for the selected branches of the current map, next to a resource
 * assignment list. The fields are checkbox display and state, priority, start and end dates,
 * duration with unit, and percent complete. UpdateUI reads every selected branch, merges each
 * field into one shared value or a mixed flag, and writes the result into the controls. It runs at
 * construction, on each selection change, and when the checkbox mode popup reports a settings
 * change. Each control's change handler writes its value to all selected branches, and the shared
 * _isUpdating flag keeps UpdateUI's own writes from reaching those handlers.
 */
using System;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.Resources;
using GNUstep.Foundation;
using ZendeRel;
using ZendeRel.Controls;
using MineTro.GUI;

namespace SyvoRa.Panels
{
    /// <summary>
    /// Panel for editing task fields of every selected branch at once. Each control shows the
    /// shared value when all selected branches agree and a neutral value when they differ.
    /// </summary>
    public class BranchTaskPanel : BasePanel
    {
        /// <summary>
        /// Combo indexes of the duration units, matching the order of the durationUnit items. Of
        /// these, the shown code reads only IndexDays, as the unit shown for mixed durations.
        /// </summary>
        private const int IndexMinutes = 0;
        private const int IndexHours = 1;
        private const int IndexDays = 2;
        private const int IndexWeeks = 3;
        private const int IndexMonths = 4;
        private const int IndexYears = 5;
        /// <summary>
        /// True while UpdateUI writes into the controls, so the change handlers return early
        /// instead of pushing those values back onto the branches.
        /// </summary>
        private bool _isUpdating;
        private System.ComponentModel.IContainer components;
        private CheckBox checkBoxState;
        /// <summary>
        /// Whole numbers from 0 to 100, as set in InitializeComponent.
        /// </summary>
        private BoundedTextBox durationValue;
        /// <summary>
        /// Priority spinner, limited to 0 through 9 by its designer settings.
        /// </summary>
        private NumericUpDown numericPrority;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private CheckBox checkBranchCheckbox;
        /// <summary>
        /// Date pickers whose Value is a nullable DateTime, where null stands for a branch with no
        /// date.
        /// </summary>
        private ZendeRel.Controls.NullableDateTimePicker dateStart;
        private ZendeRel.Controls.NullableDateTimePicker dateEnd;
        /// <summary>
        /// Holds every branch field control, so disabling this one panel disables them all at once.
        /// </summary>
        private Panel panelBranch;
        private ComboBox durationUnit;
        /// <summary>
        /// Its minimum is set to -1 in InitializeComponent, and it keeps the NumericUpDown default
        /// maximum of 100.
        /// </summary>
        private NumericUpDown numericPercent;
        private Label label1;
        private ResourceAssignListControl resourceAssignListControl1;
        private Label label7;
        /// <summary>
        /// Its text shows the resolved checkbox mode and is set in UpdateUI.
        /// </summary>
        private Button buttonCheckboxMode;


        public BranchTaskPanel(IUIContext context)
            : base(context)
        {
            this.InitializeComponent();
            // Mono's calendar drop-down draws no days in the 8.25 pt default font; in 8 pt it does.
            // The pickers' own font is what their calendar takes, whatever the panel's font.
            this.dateStart.Font = this.dateEnd.Font = new System.Drawing.Font(this.dateStart.Font.FontFamily, 8f);
            // Fills the controls from the selection once at creation, replacing the designer
            // values.
            this.UpdateUI();
        }


        /// <summary>
        /// The base behavior runs first, then the controls are refilled from the new selection.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            this.UpdateUI();
        }






        /// <summary>
        /// For each field this keeps the first branch's value and clears that field's "all same"
        /// flag on the first mismatch, then shows either the shared value or a neutral one. For
        /// example, priorities 3, 3, 5 leave globalPriority at 3 with allPrioritySame false, so the
        /// spinner shows 0.
        /// </summary>
        private void UpdateUI()
        {
            // Set before any control is touched and cleared in the finally block, so even an early
            // return leaves the handlers live again.
            _isUpdating = true;

            try
            {
                NMMap currentMap = Context.GetCurrentMap();
                if (currentMap == null)
                    return;

                // Runs before the selection check, so the resource list follows the current map
                // even when nothing is selected.
                resourceAssignListControl1.SetMap(currentMap);

                NSArray selectedGraphics = currentMap.SelectedGraphics();
                // A null selection counts as zero, which disables the branch panel below.
                int graphicsCount = selectedGraphics != null ? (int)selectedGraphics.Count() : 0;

                // The null-map case has already returned, so this line always enables the state
                // box.
                this.checkBoxState.Enabled = (currentMap != null);

                // Mode 2 falls back to the document-wide setting, 1 means automatic for this map,
                // and any other value means manual.
                bool autoCheckBoxStates =
                    currentMap.AutomaticCheckBoxes() == 2
                        ? currentMap.Document().AutomaticCheckBoxes()
                        : (currentMap.AutomaticCheckBoxes() == 1);

                // The button shows the resolved mode. For example, map mode 2 with the document
                // set to automatic shows Automatic.
                buttonCheckboxMode.Text = autoCheckBoxStates ? MsgStr.Automatic : MsgStr.Manual;

                // With nothing selected the branch controls are disabled and keep their previous
                // values, because the loop below never runs.
                panelBranch.Enabled = (graphicsCount > 0);
                if (graphicsCount == 0)
                    return;

                bool allShow = true;
                bool allHide = true;
                bool allPrioritySame = true;
                bool allStartDateSame = true;
                bool allEndDateSame = true;
                bool allDurationSame = true;
                bool allPercentSame = true;



                // These starting values mark "not read yet": -1 for priority and duration, -100
                // for percent, since -1 is a real percent value. A branch whose own value equals
                // the marker is taken as the first again, so a mismatch against it is not
                // recorded.
                int globalPriority = -1;
                // Dates can be null, so null cannot mark "not read yet". The distant-past object
                // is compared by reference instead.
                NSDate distantPast = (NSDate)NSDate.cls_DistantPast();
                NSDate globalStartDate = distantPast;
                NSDate globalEndDate = distantPast;
                float globalDuration = -1;
                int globalDurationUnit = -1;
                float globalPercent = -100;

                bool firstLoad = true;

                // Each selected graphic is visited through its branch, so the merge runs over
                // branches.
                foreach (NMGraphic graphic in selectedGraphics)
                {
                    NMMapBranch branch = graphic.Branch();
                    if (firstLoad)
                    {
                        // The three-state checkbox shows only the first selected branch's state,
                        // not a merged state.
                        checkBoxState.CheckState = GetCheckStateFromNumber(branch.CheckBoxState());
                        firstLoad = false;
                    }

                    // After the first branch exactly one of these flags is false. A mix of shown
                    // and hidden clears both, which the checkbox shows as Indeterminate.
                    if (branch.ShowCheckBox())
                        allHide = false;
                    else
                        allShow = false;

                    if (globalPriority == -1)
                        globalPriority = branch.Priority();
                    else
                    {
                        if (globalPriority != branch.Priority())
                            allPrioritySame = false;
                    }

                    // The object casts make this a reference check even if NSDate defines its own
                    // == operator. Once a mismatch is found, later branches are not compared.
                    if ((object)globalStartDate == (object)distantPast)
                        globalStartDate = branch.StartDate();
                    else if (allStartDateSame)
                    {
                        // Two nulls count as equal. A null and a date, or two dates that differ,
                        // count as different.
                        if ((globalStartDate == null && branch.StartDate() != null) ||
                            (globalStartDate != null && branch.StartDate() == null) ||
                            (globalStartDate != null && !globalStartDate.IsEqualToDate(branch.StartDate())))
                        {
                            allStartDateSame = false;
                        }
                    }

                    if ((object)globalEndDate == (object)distantPast)
                        globalEndDate = branch.EndDate();
                    else if (allEndDateSame)
                    {
                        if ((globalEndDate == null && branch.EndDate() != null) ||
                            (globalEndDate != null && branch.EndDate() == null) ||
                            (globalEndDate != null && !globalEndDate.IsEqualToDate(branch.EndDate())))
                        {
                            allEndDateSame = false;
                        }
                    }

                    // Duration and unit are compared as a pair, so 2 days and 2 weeks count as
                    // different durations.
                    if (globalDuration == -1)
                    {
                        // The unit is taken together with the first duration, so the pair check
                        // has a base to compare against.
                        globalDuration = branch.Duration();
                        globalDurationUnit = branch.DurationUnits();
                    }
                    else if (globalDuration != branch.Duration() ||
                             globalDurationUnit != branch.DurationUnits())
                    {
                        allDurationSame = false;
                    }

                    if (globalPercent == -100)
                        globalPercent = branch.PercentageComplete();
                    else
                    {
                        // This is an exact float comparison, so 50 and 50.5 count as different.
                        if (globalPercent != branch.PercentageComplete())
                            allPercentSame = false;
                    }
                }

                // CheckBox Branch
                this.checkBranchCheckbox.CheckState =
                    (allShow ? CheckState.Checked : (allHide ? CheckState.Unchecked : CheckState.Indeterminate));

                // Priority
                if (allPrioritySame)
                {
                    // Setting Value raises ValueChanged, which the _isUpdating flag turns into a
                    // no-op. The same holds for every control written below.
                    this.numericPrority.Value = globalPriority;
                }
                else
                {
                    // Mixed priorities show 0, which is also the lowest real priority the control
                    // allows.
                    this.numericPrority.Value = 0;
                }

                // Start date
                if (allStartDateSame && globalStartDate != null)
                {
                    this.dateStart.Value = (DateTime)globalStartDate;
                }
                else
                {
                    // An empty picker covers two cases: dates that differ, and dates that are all
                    // null.
                    this.dateStart.Value = null;
                }

                // End date
                if (allEndDateSame && globalEndDate != null)
                {
                    this.dateEnd.Value = (DateTime)globalEndDate;
                }
                else
                {
                    this.dateEnd.Value = null;
                }

                // Duration 
                if (allDurationSame)
                {
                    // The duration control accepts values from 0 to 100 with no decimals. A stored
                    // duration outside that range depends on how BoundedTextBox handles it.
                    this.durationValue.Value = (decimal)globalDuration;
                    // The unit value is used directly as the combo index, from 0 (Minutes) to 5
                    // (Years).
                    this.durationUnit.SelectedIndex = globalDurationUnit;
                }
                else
                {
                    this.durationValue.Value = null;
                    // Mixed durations leave the value empty and reset the unit to Days.
                    this.durationUnit.SelectedIndex = IndexDays;
                }

                // Percent Complete
                if (allPercentSame)
                {
                    // The shared value is shown as is, including -1.
                    this.numericPercent.Value = (decimal)globalPercent;
                }
                else
                {
                    // Mixed percents show -1, the same value the label describes as "don't show %
                    // complete".
                    this.numericPercent.Value = -1;
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }















        /// <summary>
        /// Maps 0 to unchecked and 1 to checked. Any other number shows as indeterminate.
        /// </summary>
        private CheckState GetCheckStateFromNumber(int n)
        {
            switch (n)
            {
                case 0:
                    return CheckState.Unchecked;
                case 1:
                    return CheckState.Checked;
                default:
                    return CheckState.Indeterminate;
            }
        }


        /// <summary>
        /// The inverse mapping, writing indeterminate back as -1.
        /// </summary>
        private int GetNumberFromCheckState(CheckState state)
        {
            switch (state)
            {
                case CheckState.Checked:
                    return 1;
                case CheckState.Unchecked:
                    return 0;
                default:
                    // This keeps indeterminate round-tripping: -1 read back through
                    // GetCheckStateFromNumber shows as indeterminate again.
                    return -1;
            }
        }


        /// <summary>
        /// Each handler below writes one field to every selected branch. Each handler skips the
        /// write while UpdateUI is filling the controls, or when no map is open.
        /// </summary>
        private void checkBranchCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // One click sets the same show or hide flag on every selected branch, replacing any
            // mix shown as Indeterminate.
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetShowCheckbox(checkBranchCheckbox.Checked);
            }
        }


        private void checkBoxState_CheckStateChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                // An indeterminate box writes -1 to each branch, not a merged value.
                branch.PublicSetCheckBoxState(GetNumberFromCheckState(checkBoxState.CheckState));
            }
        }


        private void numericPrority_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            // Read once before the loop, so every selected branch gets the same priority.
            int newPriority = (int)numericPrority.Value;
            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetPriority(newPriority);
            }
        }


        private void dateStart_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            DateTime? dt = dateStart.Value;
            // A cleared picker gives null, which clears the start date on every selected branch.
            NSDate date = dt!= null ? (NSDate)dt : null;

            NSCalendarDate newDate = null;
            if (date != null)
            {
                // The date is stored as a new calendar date built from seconds since 1970, not as
                // the converted value.
                newDate = new NSCalendarDate();
                newDate.InitWithTimeIntervalSince1970(date.TimeIntervalSince1970());
            }

            // Every branch gets the same NSCalendarDate object, or null.
            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetStartDate(newDate);
            }
        }


        private void dateEnd_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            DateTime? dt = dateEnd.Value;
            // The same conversion as in dateStart_ValueChanged, applied to the end date.
            NSDate date = dt != null ? (NSDate)dt : null;

            NSCalendarDate newDate = null;
            if (date != null)
            {
                newDate = new NSCalendarDate();
                newDate.InitWithTimeIntervalSince1970(date.TimeIntervalSince1970());
            }

            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetEndDate(newDate);
            }
        }


        private void durationValue_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;
            // Value is read through .Value with no null check, so this relies on AcceptNull being
            // false.
            float newDuration = (float)(float)durationValue.Value.Value;
            // Each selected branch receives the same duration, but its unit is left unchanged.
            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetDuration(newDuration);
            }
        }


        private void durationUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            // The combo index is stored as the unit number, so the item order must match
            // IndexMinutes through IndexYears.
            int newUnit = durationUnit.SelectedIndex;

            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetDurationUnits(newUnit);
            }
        }


        private void numericPercent_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating || Context.GetCurrentMap() == null)
                return;

            // A chosen -1 is stored on every selected branch like any other percent.
            float newPercent = (float)(float)numericPercent.Value;
            foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
            {
                branch.PublicSetPercentageComplete(newPercent);
            }
        }


        /// <summary>
        /// A new popup panel is created on each click. Its SettingsChanged event refreshes this
        /// panel so the mode button text stays current.
        /// </summary>
        private void buttonCheckboxMode_Click(object sender, EventArgs e)
        {
            BranchTaskCheckBoxModePanel panel = new BranchTaskCheckBoxModePanel(this.Context);
            panel.SettingsChanged += new EventHandler(panel_SettingsChanged);
            PopupControl pop = new PopupControl(panel);
            // The popup opens over the button's display area, and the panel it holds raises
            // SettingsChanged back to this panel.
            pop.Popup(buttonCheckboxMode, buttonCheckboxMode.DisplayRectangle);
        }


        private void panel_SettingsChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole panel, which also rereads the mode for the button text.
            UpdateUI();
        }




        /// <summary>
        /// Disposes the designer container when there is one, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.checkBoxState = new System.Windows.Forms.CheckBox();
            this.durationValue = new MineTro.GUI.BoundedTextBox();
            this.numericPrority = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBranchCheckbox = new System.Windows.Forms.CheckBox();
            this.dateStart = new ZendeRel.Controls.NullableDateTimePicker();
            this.dateEnd = new ZendeRel.Controls.NullableDateTimePicker();
            this.panelBranch = new System.Windows.Forms.Panel();
            this.buttonCheckboxMode = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.durationUnit = new System.Windows.Forms.ComboBox();
            this.numericPercent = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.resourceAssignListControl1 = new MineTro.GUI.ResourceAssignListControl();
            ((System.ComponentModel.ISupportInitialize)(this.numericPrority)).BeginInit();
            this.panelBranch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxState
            // 
            this.checkBoxState.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxState.AutoSize = true;
            this.checkBoxState.Location = new System.Drawing.Point(96, 56);
            this.checkBoxState.Name = "checkBoxState";
            this.checkBoxState.Size = new System.Drawing.Size(100, 17);
            this.checkBoxState.TabIndex = 16;
            this.checkBoxState.Text = "Checkbox state";
            this.checkBoxState.ThreeState = true;
            this.checkBoxState.UseVisualStyleBackColor = true;
            this.checkBoxState.CheckStateChanged += new System.EventHandler(this.checkBoxState_CheckStateChanged);
            // 
            // durationValue
            // 
            this.durationValue.AcceptNull = false;
            this.durationValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.durationValue.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.durationValue.Location = new System.Drawing.Point(96, 189);
            this.durationValue.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.durationValue.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.durationValue.Name = "durationValue";
            this.durationValue.Precision = 0;
            this.durationValue.Size = new System.Drawing.Size(56, 20);
            this.durationValue.TabIndex = 5;
            this.durationValue.Text = "0";
            this.durationValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.durationValue.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.durationValue.ValueChanged += new System.EventHandler(this.durationValue_ValueChanged);
            // 
            // numericPrority
            // 
            this.numericPrority.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.numericPrority.Location = new System.Drawing.Point(96, 110);
            this.numericPrority.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericPrority.Name = "numericPrority";
            this.numericPrority.Size = new System.Drawing.Size(56, 20);
            this.numericPrority.TabIndex = 9;
            this.numericPrority.ValueChanged += new System.EventHandler(this.numericPrority_ValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(52, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Priority:";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 140);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Start Date:";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Finish Date:";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(43, 192);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Duration:";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(-1, 218);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Percent Complete:";
            // 
            // checkBranchCheckbox
            // 
            this.checkBranchCheckbox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBranchCheckbox.AutoSize = true;
            this.checkBranchCheckbox.Location = new System.Drawing.Point(96, 31);
            this.checkBranchCheckbox.Name = "checkBranchCheckbox";
            this.checkBranchCheckbox.Size = new System.Drawing.Size(175, 17);
            this.checkBranchCheckbox.TabIndex = 0;
            this.checkBranchCheckbox.Text = "Show Checkbox on this Branch";
            this.checkBranchCheckbox.UseVisualStyleBackColor = true;
            this.checkBranchCheckbox.CheckedChanged += new System.EventHandler(this.checkBranchCheckbox_CheckedChanged);
            // 
            // dateStart
            // 
            this.dateStart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dateStart.Location = new System.Drawing.Point(96, 136);
            this.dateStart.Name = "dateStart";
            this.dateStart.Size = new System.Drawing.Size(214, 20);
            this.dateStart.TabIndex = 3;
            this.dateStart.Value = new System.DateTime?(new System.DateTime(2005, 12, 20, 14, 16, 22, 625));
            this.dateStart.ValueChanged += new System.EventHandler(this.dateStart_ValueChanged);
            // 
            // dateEnd
            // 
            this.dateEnd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dateEnd.Location = new System.Drawing.Point(96, 162);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Size = new System.Drawing.Size(214, 20);
            this.dateEnd.TabIndex = 4;
            this.dateEnd.Value = new System.DateTime?(new System.DateTime(2005, 12, 20, 14, 16, 22, 625));
            this.dateEnd.ValueChanged += new System.EventHandler(this.dateEnd_ValueChanged);
            // 
            // panelBranch
            // 
            this.panelBranch.AutoSize = true;
            this.panelBranch.Controls.Add(this.buttonCheckboxMode);
            this.panelBranch.Controls.Add(this.label7);
            this.panelBranch.Controls.Add(this.checkBoxState);
            this.panelBranch.Controls.Add(this.checkBranchCheckbox);
            this.panelBranch.Controls.Add(this.dateStart);
            this.panelBranch.Controls.Add(this.dateEnd);
            this.panelBranch.Controls.Add(this.durationValue);
            this.panelBranch.Controls.Add(this.durationUnit);
            this.panelBranch.Controls.Add(this.numericPercent);
            this.panelBranch.Controls.Add(this.label1);
            this.panelBranch.Controls.Add(this.numericPrority);
            this.panelBranch.Controls.Add(this.label2);
            this.panelBranch.Controls.Add(this.label3);
            this.panelBranch.Controls.Add(this.label4);
            this.panelBranch.Controls.Add(this.label5);
            this.panelBranch.Controls.Add(this.label6);
            this.panelBranch.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelBranch.Location = new System.Drawing.Point(177, 0);
            this.panelBranch.Name = "panelBranch";
            this.panelBranch.Size = new System.Drawing.Size(316, 335);
            this.panelBranch.TabIndex = 17;
            // 
            // buttonCheckboxMode
            // 
            this.buttonCheckboxMode.Location = new System.Drawing.Point(208, 74);
            this.buttonCheckboxMode.Name = "buttonCheckboxMode";
            this.buttonCheckboxMode.Size = new System.Drawing.Size(105, 23);
            this.buttonCheckboxMode.TabIndex = 18;
            this.buttonCheckboxMode.UseVisualStyleBackColor = true;
            this.buttonCheckboxMode.Click += new System.EventHandler(this.buttonCheckboxMode_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(115, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Checkbox mode:";
            // 
            // durationUnit
            // 
            this.durationUnit.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.durationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.durationUnit.FormattingEnabled = true;
            this.durationUnit.Items.AddRange(new object[] {
            "Minutes",
            "Hours",
            "Days",
            "Weeks",
            "Months",
            "Years"});
            this.durationUnit.Location = new System.Drawing.Point(158, 188);
            this.durationUnit.Name = "durationUnit";
            this.durationUnit.Size = new System.Drawing.Size(108, 21);
            this.durationUnit.TabIndex = 6;
            this.durationUnit.SelectedIndexChanged += new System.EventHandler(this.durationUnit_SelectedIndexChanged);
            // 
            // numericPercent
            // 
            this.numericPercent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.numericPercent.Location = new System.Drawing.Point(96, 216);
            this.numericPercent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericPercent.Name = "numericPercent";
            this.numericPercent.Size = new System.Drawing.Size(56, 20);
            this.numericPercent.TabIndex = 7;
            this.numericPercent.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericPercent.ValueChanged += new System.EventHandler(this.numericPercent_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.label1.Location = new System.Drawing.Point(158, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Use -1 to not show % complete";
            // 
            // resourceAssignListControl1
            // 
            this.resourceAssignListControl1.AutoSize = true;
            this.resourceAssignListControl1.BackColor = System.Drawing.Color.White;
            this.resourceAssignListControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.resourceAssignListControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.resourceAssignListControl1.Location = new System.Drawing.Point(0, 0);
            this.resourceAssignListControl1.MinimumSize = new System.Drawing.Size(177, 335);
            this.resourceAssignListControl1.Name = "resourceAssignListControl1";
            this.resourceAssignListControl1.Padding = new System.Windows.Forms.Padding(2);
            this.resourceAssignListControl1.Size = new System.Drawing.Size(177, 335);
            this.resourceAssignListControl1.TabIndex = 1;
            // 
            // BranchTaskPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelBranch);
            this.Controls.Add(this.resourceAssignListControl1);
            this.Name = "BranchTaskPanel";
            this.Size = new System.Drawing.Size(500, 335);
            ((System.ComponentModel.ISupportInitialize)(this.numericPrority)).EndInit();
            this.panelBranch.ResumeLayout(false);
            this.panelBranch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPercent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
