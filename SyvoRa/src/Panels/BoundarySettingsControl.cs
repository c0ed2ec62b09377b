/*
 * Edits how a boundary is drawn, as a WinForms user control: fill on or off and its colour, line
 * on or off, its colour or inheritance from the parent, and line style, width, corner style,
 * radius and margin. The values live in private fields behind public properties. A user edit in a
 * child control goes through that control's handler into a property setter. When the value really
 * changed, the setter refreshes every child from the fields with UpdateUI and raises
 * BoundarySettingChanged. Code can set several properties between BeginUpdate and EndUpdate to get
 * a single event. The children first take the field values once the window handle is created, and
 * the handlers switch editors on and off as the check boxes and corner style change.
 */
namespace SyvoRa.Panels
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BoundarySettingsControl : UserControl
    {
        private IContainer components;
        private CheckBox checkBoxDrawFill;
        private CheckBox checkBoxInheritParentsLineColor;
        private CheckBox checkBoxDrawLine;
        private ZendeRel.Controls.ColorWell colorWellLineColor;
        private ZendeRel.Controls.ColorWell colorWellFillColor;
        private MineTro.GUI.LineStyleCombo lineStyleCombo;
        private Label label1;
        private Label label2;
        private MineTro.GUI.TrackText trackTextLineWidth;
        private Label label3;
        private MineTro.GUI.CornerStyleCombo cornerStyleCombo;
        private Label label4;
        private MineTro.GUI.TrackText trackTextCornerRadius;
        private MineTro.GUI.TrackText trackTextBoundaryMargin;
        private Label label5;
        /// <summary>
        /// Backing delegate for BoundarySettingChanged. It is null while no handler is attached,
        /// which FireBoundarySettingChangedEvent checks before invoking it.
        /// </summary>
        private EventHandler BoundarySettingChangedEvent;
        /// <summary>
        /// True between BeginUpdate and EndUpdate. While it is set, changes are only noted in
        /// _propertiesChanged.
        /// </summary>
        private bool _propertiesUpdating;
        /// <summary>
        /// Set when a property changed during a batch, so that EndUpdate knows whether to raise its
        /// single event. It is cleared after that event.
        /// </summary>
        private bool _propertiesChanged;
        /// <summary>
        /// Seed colours for empty wells. Unlike the settings below, UpdateUI never shows them.
        /// </summary>
        private Color _defaultFillColor;
        private Color _defaultLineColor;
        /// <summary>
        /// The setting fields hold their type defaults (false, Color.Empty, zero and the enums'
        /// default values) until a property is set. Those defaults are what the first UpdateUI
        /// pushes into the children.
        /// </summary>
        private bool _drawFill;
        private Color _fillColor;
        private bool _drawLine;
        private bool _inheritParentsLineColor;
        private Color _lineColor;
        private float _lineWidth;
        private MineTro.GUI.NM_LINE _lineStyle;
        private MineTro.GUI.BOUNDARY_CORNER _cornerStyle;
        private float _cornerRadius;
        private float _boundaryMargin;

        /// <summary>
        /// The combos are filled with LoadData before a selection is assigned. The selection given
        /// comes from the _lineStyle and _cornerStyle fields, which still hold their defaults here.
        /// The other children are synced later, in OnHandleCreated.
        /// </summary>
        public BoundarySettingsControl()
        {
            this.InitializeComponent();
            this.lineStyleCombo.LoadData();
            this.cornerStyleCombo.LoadData();
            this.lineStyleCombo.SelectedLine = this._lineStyle;
            this.cornerStyleCombo.SelectedCorner = this._cornerStyle;
            this.AutoSize = true;
        }

        /// <summary>
        /// Brings the children in line with the fields once the window exists. The designer leaves
        /// both check boxes checked and both wells white, so if no property was set beforehand this
        /// unchecks the boxes and empties the wells. The CheckedChanged handlers then pass
        /// unchanged values to the setters, but they still update the enable states.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.UpdateUI();
        }

        /// <summary>
        /// Copies the stored settings into the child controls. Each write is guarded so that a
        /// control already showing the value raises no change event of its own.
        /// </summary>
        private void UpdateUI()
        {
            // Writing a check box raises CheckedChanged, so its handler runs inside this method
            // and can change enable states and, through well seeding, a colour property. Each
            // later check reads the property afresh, so it compares against that updated value.
            if (this.checkBoxDrawFill.Checked != this.DrawFill)
            {
                this.checkBoxDrawFill.Checked = this.DrawFill;
            }
            if (this.colorWellFillColor.WellColor != this.FillColor)
            {
                this.colorWellFillColor.WellColor = this.FillColor;
            }
            if (this.checkBoxDrawLine.Checked != this.DrawLine)
            {
                this.checkBoxDrawLine.Checked = this.DrawLine;
            }
            if (this.checkBoxInheritParentsLineColor.Checked != this.InheritParentsLineColor)
            {
                this.checkBoxInheritParentsLineColor.Checked = this.InheritParentsLineColor;
            }
            if (this.colorWellLineColor.WellColor != this.LineColor)
            {
                this.colorWellLineColor.WellColor = this.LineColor;
            }
            if (this.lineStyleCombo.SelectedLine != this.LineStyle)
            {
                this.lineStyleCombo.SelectedLine = this.LineStyle;
            }
            // Line width is a float but the track text holds a decimal. The control spans 1.0 to
            // 10.0 with one decimal place, so a width such as 2.5 round-trips exactly.
            if (this.trackTextLineWidth.Value != (decimal) this.LineWidth)
            {
                this.trackTextLineWidth.Value = (decimal) this.LineWidth;
            }
            if (this.cornerStyleCombo.SelectedCorner != this.CornerStyle)
            {
                this.cornerStyleCombo.SelectedCorner = this.CornerStyle;
            }
            // Radius only matters for rounded corners, so it is greyed out while the style is
            // SHARP_CORNERS. It is re-evaluated here as well as in the combo handler, because a
            // CornerStyle set in code never goes through the combo.
            this.trackTextCornerRadius.Enabled = this.cornerStyleCombo.SelectedCorner != MineTro.GUI.BOUNDARY_CORNER.SHARP_CORNERS;
            // Radius is edited in the range 0 to 100.0 and margin in the range 0 to 50.0, both to
            // one decimal place.
            if (this.trackTextCornerRadius.Value != (decimal) this.CornerRadius)
            {
                this.trackTextCornerRadius.Value = (decimal) this.CornerRadius;
            }
            if (this.trackTextBoundaryMargin.Value != (decimal) this.BoundaryMargin)
            {
                this.trackTextBoundaryMargin.Value = (decimal) this.BoundaryMargin;
            }
        }

        /// <summary>
        /// Raised once per effective change to any boundary setting, or once per
        /// BeginUpdate/EndUpdate batch that changed something.
        /// </summary>
        public event EventHandler BoundarySettingChanged
        {
            add
            {
                this.BoundarySettingChangedEvent = (EventHandler) Delegate.Combine(this.BoundarySettingChangedEvent, value);
            }
            // Delegate.Remove returns null once the last handler is gone, which leaves the field
            // null again.
            remove
            {
                this.BoundarySettingChangedEvent = (EventHandler) Delegate.Remove(this.BoundarySettingChangedEvent, value);
            }
        }

        /// <summary>
        /// Inside a BeginUpdate/EndUpdate batch this only records that something changed. Otherwise
        /// it refreshes the controls first, so that handlers reading the control see it already in
        /// step, and then notifies.
        /// </summary>
        private void FireBoundarySettingChangedEvent()
        {
            if (!this._propertiesUpdating)
            {
                this.UpdateUI();
                if (this.BoundarySettingChangedEvent != null)
                {
                    this.BoundarySettingChangedEvent(this, EventArgs.Empty);
                }
            }
            else
            {
                // Nothing is refreshed during a batch. The children catch up when EndUpdate fires.
                this._propertiesChanged = true;
            }
        }

        /// <summary>
        /// Calls do not nest: the first EndUpdate ends the batch, whatever the number of
        /// BeginUpdate calls.
        /// </summary>
        public void BeginUpdate()
        {
            this._propertiesUpdating = true;
        }

        public void EndUpdate()
        {
            // The flag must be cleared before firing, or the fire call would just set
            // _propertiesChanged again and no event would be sent. Several property sets inside
            // the batch collapse into this one event.
            this._propertiesUpdating = false;
            // A batch in which every set was a no-op leaves the flag false and raises nothing.
            // EndUpdate with no BeginUpdate before it also does nothing.
            if (this._propertiesChanged)
            {
                this.FireBoundarySettingChangedEvent();
                this._propertiesChanged = false;
            }
        }

        /// <summary>
        /// Used only to seed the fill well when it becomes enabled while still holding Color.Empty.
        /// Setting it raises no change event.
        /// </summary>
        public Color DefaultFillColor
        {
            get
            {
                return this._defaultFillColor;
            }
            set
            {
                if (this._defaultFillColor != value)
                {
                    this._defaultFillColor = value;
                }
            }
        }

        /// <summary>
        /// Used only to seed the line well when it becomes enabled while still holding Color.Empty.
        /// Setting it raises no change event.
        /// </summary>
        public Color DefaultLineColor
        {
            get
            {
                return this._defaultLineColor;
            }
            set
            {
                if (this._defaultLineColor != value)
                {
                    this._defaultLineColor = value;
                }
            }
        }

        /// <summary>
        /// Each setter below ignores a value equal to the current one, so a control echoing a value
        /// back does not fire the event twice.
        /// </summary>
        public bool DrawFill
        {
            get
            {
                return this._drawFill;
            }
            set
            {
                if (this._drawFill != value)
                {
                    this._drawFill = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public Color FillColor
        {
            get
            {
                return this._fillColor;
            }
            set
            {
                // Color equality compares the colour's name state as well as its ARGB value.
                // Color.White and Color.FromArgb(255, 255, 255) therefore count as different, and
                // swapping one for the other fires the event.
                if (this._fillColor != value)
                {
                    this._fillColor = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public bool DrawLine
        {
            get
            {
                return this._drawLine;
            }
            set
            {
                if (this._drawLine != value)
                {
                    this._drawLine = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public bool InheritParentsLineColor
        {
            get
            {
                return this._inheritParentsLineColor;
            }
            set
            {
                if (this._inheritParentsLineColor != value)
                {
                    this._inheritParentsLineColor = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public Color LineColor
        {
            get
            {
                return this._lineColor;
            }
            set
            {
                if (this._lineColor != value)
                {
                    this._lineColor = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public float LineWidth
        {
            get
            {
                return this._lineWidth;
            }
            set
            {
                if (this._lineWidth != value)
                {
                    this._lineWidth = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public MineTro.GUI.NM_LINE LineStyle
        {
            get
            {
                return this._lineStyle;
            }
            set
            {
                if (this._lineStyle != value)
                {
                    this._lineStyle = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public MineTro.GUI.BOUNDARY_CORNER CornerStyle
        {
            get
            {
                return this._cornerStyle;
            }
            set
            {
                if (this._cornerStyle != value)
                {
                    this._cornerStyle = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public float CornerRadius
        {
            get
            {
                return this._cornerRadius;
            }
            set
            {
                if (this._cornerRadius != value)
                {
                    this._cornerRadius = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        public float BoundaryMargin
        {
            get
            {
                return this._boundaryMargin;
            }
            set
            {
                if (this._boundaryMargin != value)
                {
                    this._boundaryMargin = value;
                    this.FireBoundarySettingChangedEvent();
                }
            }
        }

        /// <summary>
        /// These pass straight through to the check boxes, so a caller can show Indeterminate, for
        /// example for a mixed selection. Setting Checked here reaches the matching property
        /// through the CheckedChanged handlers.
        /// </summary>
        public CheckState DrawFillCheckState
        {
            get
            {
                return this.checkBoxDrawFill.CheckState;
            }
            set
            {
                // CheckBox.Checked is true for both Checked and Indeterminate. Going from
                // Unchecked to Indeterminate raises CheckedChanged and sets DrawFill to true,
                // while going from Checked to Indeterminate raises no CheckedChanged. UpdateUI
                // compares only Checked, so it keeps the Indeterminate mark.
                this.checkBoxDrawFill.CheckState = value;
            }
        }

        public CheckState DrawLineCheckState
        {
            get
            {
                return this.checkBoxDrawLine.CheckState;
            }
            set
            {
                // Same pass-through as DrawFillCheckState, reaching DrawLine and the line enable
                // logic through CheckedChanged.
                this.checkBoxDrawLine.CheckState = value;
            }
        }

        public CheckState InheritLineColorCheckState
        {
            get
            {
                return this.checkBoxInheritParentsLineColor.CheckState;
            }
            set
            {
                // Same pass-through, reaching InheritParentsLineColor and the line well's enabled
                // state.
                this.checkBoxInheritParentsLineColor.CheckState = value;
            }
        }

        private void checkBoxDrawFill_CheckedChanged(object sender, EventArgs e)
        {
            // The property is set before the well is enabled. Enabling a well that still holds
            // Color.Empty seeds DefaultFillColor into it, so checking Draw fill can raise one
            // event for DrawFill and a second for FillColor.
            this.DrawFill = this.checkBoxDrawFill.Checked;
            this.colorWellFillColor.Enabled = this.checkBoxDrawFill.Checked;
        }

        private void checkBoxDrawLine_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking Draw line disables every line-related editor in one assignment, including
            // the radius, whatever the corner style. Re-checking enables the radius even for sharp
            // corners until the next UpdateUI.
            this.checkBoxInheritParentsLineColor.Enabled = this.lineStyleCombo.Enabled = this.cornerStyleCombo.Enabled = this.trackTextBoundaryMargin.Enabled = this.trackTextCornerRadius.Enabled = this.trackTextLineWidth.Enabled = this.checkBoxDrawLine.Checked;
            // The enable states are assigned before DrawLine, so they are already in place when
            // its change event refreshes the children and notifies handlers.
            this.DrawLine = this.checkBoxDrawLine.Checked;
            // The line colour well stays disabled while the colour is inherited from the parent,
            // even when lines are drawn.
            if (!this.checkBoxDrawLine.Checked)
            {
                this.colorWellLineColor.Enabled = false;
            }
            else
            {
                // Enabling the well here can seed DefaultLineColor into an empty well and so
                // change LineColor.
                this.colorWellLineColor.Enabled = !this.checkBoxInheritParentsLineColor.Checked;
            }
        }

        private void cornerStyleCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The enable state is set before CornerStyle, because the setter can fire the event
            // and call UpdateUI synchronously.
            this.trackTextCornerRadius.Enabled = this.cornerStyleCombo.SelectedCorner != MineTro.GUI.BOUNDARY_CORNER.SHARP_CORNERS;
            this.CornerStyle = this.cornerStyleCombo.SelectedCorner;
        }

        /// <summary>
        /// Each well, combo and track-text handler copies the child's value into the matching
        /// property. The setter's equality check turns an echo from UpdateUI into a no-op.
        /// </summary>
        private void colorWellFillColor_WellColorChanged(object sender, EventArgs e)
        {
            this.FillColor = this.colorWellFillColor.WellColor;
        }

        private void colorWellLineColor_WellColorChanged(object sender, EventArgs e)
        {
            this.LineColor = this.colorWellLineColor.WellColor;
        }

        private void lineStyleCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.LineStyle = this.lineStyleCombo.SelectedLine;
        }

        private void trackTextLineWidth_ValueChanged(object sender, EventArgs e)
        {
            // Decimal to float and back: 0.1m becomes the float nearest 0.1, and casting that
            // float to decimal rounds to seven significant digits, which gives 0.1m again.
            // UpdateUI then finds the editor already equal and does not rewrite it.
            this.LineWidth = (float) this.trackTextLineWidth.Value;
        }

        private void trackTextCornerRadius_ValueChanged(object sender, EventArgs e)
        {
            // The radius is kept whatever the corner style. Only the editor's enabled state
            // follows the style.
            this.CornerRadius = (float) this.trackTextCornerRadius.Value;
        }

        private void trackTextBoundaryMargin_ValueChanged(object sender, EventArgs e)
        {
            this.BoundaryMargin = (float) this.trackTextBoundaryMargin.Value;
        }

        private void checkBoxInheritParentsLineColor_CheckedChanged(object sender, EventArgs e)
        {
            // The property is set first, then the well's enabled state. Turning inheritance off
            // enables the well, which may seed DefaultLineColor into it.
            this.InheritParentsLineColor = this.checkBoxInheritParentsLineColor.Checked;
            this.colorWellLineColor.Enabled = !this.checkBoxInheritParentsLineColor.Checked;
        }

        /// <summary>
        /// A well turned on while empty gets the default colour. That assignment raises
        /// WellColorChanged, which pushes the default into FillColor.
        /// </summary>
        private void colorWellFillColor_EnabledChanged(object sender, EventArgs e)
        {
            // Seeding happens only on a switch to enabled with an empty well. A well that already
            // has a colour keeps it, and disabling a well never clears it.
            if (this.colorWellFillColor.Enabled && (this.colorWellFillColor.WellColor == Color.Empty))
            {
                this.colorWellFillColor.WellColor = this.DefaultFillColor;
            }
        }

        /// <summary>
        /// Same seeding for the line well, through LineColor.
        /// </summary>
        private void colorWellLineColor_EnabledChanged(object sender, EventArgs e)
        {
            if (this.colorWellLineColor.Enabled && (this.colorWellLineColor.WellColor == Color.Empty))
            {
                this.colorWellLineColor.WellColor = this.DefaultLineColor;
            }
        }

        /// <summary>
        /// Releases the components container when disposing managed state, then lets the base
        /// control dispose its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the children and applies their localizable properties from the resources. Each
        /// change handler is attached after that control's initial value is set, so the designer
        /// values (both check boxes checked, white wells, each track text's starting value) do not
        /// flow into the properties here. SuspendLayout and ResumeLayout hold off layout until
        /// every child is added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BoundarySettingsControl));
            this.checkBoxDrawFill = new CheckBox();
            this.checkBoxInheritParentsLineColor = new CheckBox();
            this.checkBoxDrawLine = new CheckBox();
            this.colorWellLineColor = new ZendeRel.Controls.ColorWell();
            this.colorWellFillColor = new ZendeRel.Controls.ColorWell();
            this.lineStyleCombo = new MineTro.GUI.LineStyleCombo();
            this.label1 = new Label();
            this.label2 = new Label();
            this.trackTextLineWidth = new MineTro.GUI.TrackText();
            this.label3 = new Label();
            this.cornerStyleCombo = new MineTro.GUI.CornerStyleCombo();
            this.label4 = new Label();
            this.trackTextCornerRadius = new MineTro.GUI.TrackText();
            this.trackTextBoundaryMargin = new MineTro.GUI.TrackText();
            this.label5 = new Label();
            this.SuspendLayout();
            resources.ApplyResources(this.checkBoxDrawFill, "checkBoxDrawFill");
            this.checkBoxDrawFill.Checked = true;
            this.checkBoxDrawFill.CheckState = CheckState.Checked;
            this.checkBoxDrawFill.Name = "checkBoxDrawFill";
            this.checkBoxDrawFill.UseVisualStyleBackColor = true;
            this.checkBoxDrawFill.CheckedChanged += new EventHandler(this.checkBoxDrawFill_CheckedChanged);
            resources.ApplyResources(this.checkBoxInheritParentsLineColor, "checkBoxInheritParentsLineColor");
            this.checkBoxInheritParentsLineColor.Name = "checkBoxInheritParentsLineColor";
            this.checkBoxInheritParentsLineColor.UseVisualStyleBackColor = true;
            this.checkBoxInheritParentsLineColor.CheckedChanged += new EventHandler(this.checkBoxInheritParentsLineColor_CheckedChanged);
            resources.ApplyResources(this.checkBoxDrawLine, "checkBoxDrawLine");
            this.checkBoxDrawLine.Checked = true;
            this.checkBoxDrawLine.CheckState = CheckState.Checked;
            this.checkBoxDrawLine.Name = "checkBoxDrawLine";
            this.checkBoxDrawLine.UseVisualStyleBackColor = true;
            this.checkBoxDrawLine.CheckedChanged += new EventHandler(this.checkBoxDrawLine_CheckedChanged);
            resources.ApplyResources(this.colorWellLineColor, "colorWellLineColor");
            this.colorWellLineColor.MinimumSize = new Size(15, 15);
            this.colorWellLineColor.Name = "colorWellLineColor";
            this.colorWellLineColor.WellColor = Color.White;
            this.colorWellLineColor.WellColorChanged += new EventHandler(this.colorWellLineColor_WellColorChanged);
            this.colorWellLineColor.EnabledChanged += new EventHandler(this.colorWellLineColor_EnabledChanged);
            resources.ApplyResources(this.colorWellFillColor, "colorWellFillColor");
            this.colorWellFillColor.MinimumSize = new Size(15, 15);
            this.colorWellFillColor.Name = "colorWellFillColor";
            this.colorWellFillColor.WellColor = Color.White;
            this.colorWellFillColor.WellColorChanged += new EventHandler(this.colorWellFillColor_WellColorChanged);
            this.colorWellFillColor.EnabledChanged += new EventHandler(this.colorWellFillColor_EnabledChanged);
            this.lineStyleCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.lineStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lineStyleCombo.FormattingEnabled = true;
            resources.ApplyResources(this.lineStyleCombo, "lineStyleCombo");
            this.lineStyleCombo.Name = "lineStyleCombo";
            this.lineStyleCombo.SelectionChangeCommitted += new EventHandler(this.lineStyleCombo_SelectionChangeCommitted);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.trackTextLineWidth, "trackTextLineWidth");
            this.trackTextLineWidth.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
            this.trackTextLineWidth.MaxMarkers = 11;
            this.trackTextLineWidth.Minimum = new decimal(new int[] { 10, 0, 0, 65536 });
            this.trackTextLineWidth.Name = "trackTextLineWidth";
            this.trackTextLineWidth.Precision = 1;
            this.trackTextLineWidth.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            this.trackTextLineWidth.ValueChanged += new EventHandler(this.trackTextLineWidth_ValueChanged);
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.cornerStyleCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.cornerStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cornerStyleCombo.FormattingEnabled = true;
            resources.ApplyResources(this.cornerStyleCombo, "cornerStyleCombo");
            this.cornerStyleCombo.Name = "cornerStyleCombo";
            this.cornerStyleCombo.SelectionChangeCommitted += new EventHandler(this.cornerStyleCombo_SelectionChangeCommitted);
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            resources.ApplyResources(this.trackTextCornerRadius, "trackTextCornerRadius");
            this.trackTextCornerRadius.Maximum = new decimal(new int[] { 1000, 0, 0, 65536 });
            this.trackTextCornerRadius.MaxMarkers = 11;
            this.trackTextCornerRadius.Minimum = new decimal(new int[] { 0, 0, 0, 65536 });
            this.trackTextCornerRadius.Name = "trackTextCornerRadius";
            this.trackTextCornerRadius.Precision = 1;
            this.trackTextCornerRadius.Value = new decimal(new int[] { 0, 0, 0, 65536 });
            this.trackTextCornerRadius.ValueChanged += new EventHandler(this.trackTextCornerRadius_ValueChanged);
            resources.ApplyResources(this.trackTextBoundaryMargin, "trackTextBoundaryMargin");
            this.trackTextBoundaryMargin.Maximum = new decimal(new int[] { 500, 0, 0, 65536 });
            this.trackTextBoundaryMargin.MaxMarkers = 11;
            this.trackTextBoundaryMargin.Minimum = new decimal(new int[] { 0, 0, 0, 65536 });
            this.trackTextBoundaryMargin.Name = "trackTextBoundaryMargin";
            this.trackTextBoundaryMargin.Precision = 1;
            this.trackTextBoundaryMargin.Value = new decimal(new int[] { 0, 0, 0, 65536 });
            this.trackTextBoundaryMargin.ValueChanged += new EventHandler(this.trackTextBoundaryMargin_ValueChanged);
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.trackTextBoundaryMargin);
            this.Controls.Add(this.trackTextCornerRadius);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cornerStyleCombo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.trackTextLineWidth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lineStyleCombo);
            this.Controls.Add(this.colorWellFillColor);
            this.Controls.Add(this.colorWellLineColor);
            this.Controls.Add(this.checkBoxDrawLine);
            this.Controls.Add(this.checkBoxInheritParentsLineColor);
            this.Controls.Add(this.checkBoxDrawFill);
            this.Name = "BoundarySettingsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
