/*
 * Shows and edits the fill, line and shadow settings of a map's selected graphics in a WinForms
 * panel. UpdateUI reads the selection and folds each property into a tri-state checkbox, a color
 * well or a shadow value. Every control's change event goes through ProcessChanges, which hands
 * each matching graphic to a small setter and then calls UpdateUI again. The _isUpdating flag is
 * shared by these two paths so that values written by UpdateUI are not applied back to the
 * graphics. LimitToBranches narrows which selected graphics count, the same way for reading and
 * writing.
 */
using System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ex = System.Windows.Forms;
using ZendeRel.Controls;
using MineTro.Datas;
using MineTro.Utils;
using MineTro.GUI;
using GNUstep.AppKit;
using GNUstep.Foundation;
using Foundation = GNUstep.Foundation;

namespace SyvoRa.Panels
{
/// <summary>
/// Holds three group panels, for fill, line and shadow. UpdateUI enables or disables each group to
/// match what the counted graphics support, so a disabled group's controls may still show values
/// from an earlier selection.
/// </summary>
public class BranchColorPanel : BasePanel {

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.CheckBox checkBoxInheritFillColor;
	private System.Windows.Forms.CheckBox checkBoxDrawFill;
	private System.Windows.Forms.CheckBox checkBoxInheritLineColor;
	private System.Windows.Forms.CheckBox checkBoxDrawLine;
	private ZendeRel.Controls.ColorWell colorWellFillColor;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private ZendeRel.Controls.ColorWell colorWellLineColor;
	private System.Windows.Forms.CheckBox checkBoxInheritShadow;
	private System.Windows.Forms.CheckBox checkBoxDrawShadow;
	private System.Windows.Forms.Label label3;
	private ZendeRel.Controls.ColorWell colorWellShadowColor;
	private DevComponents.DotNetBar.ButtonX buttonXDefaultShadow;
	private System.Windows.Forms.Label label4;
	private MineTro.GUI.TrackText trackTextFuzziness;
	private System.Windows.Forms.PictureBox pictureBox1;
	private System.Windows.Forms.PictureBox pictureBox2;
	private System.Windows.Forms.Panel panelDropShadowControl;
	private System.Windows.Forms.Label label5;
	private ZendeRel.Controls.NumTextBox numTextBoxShadowOffsetX;
	private ZendeRel.Controls.NumTextBox numTextBoxShadowOffsetY;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.Label label7;
	private System.Windows.Forms.Panel panelFill;
	private System.Windows.Forms.Label label8;
	private System.Windows.Forms.Panel panelLine;
	private System.Windows.Forms.Panel panelShadow;

	/// <summary>
	/// Builds the controls, applies localized resources by control name and wires each editing
	/// control's change event to its handler. Layout is suspended while the controls are nested
	/// into the three groups and resumed at the end. Fuzziness runs from 0 to 100 with no decimals.
	/// Both offset boxes also take 0 to 100, start empty and may be left empty; because Y is
	/// negated, a Y entry of 5 becomes a model height of -5.
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyvoRa.Panels.BranchColorPanel));
		this.checkBoxInheritFillColor = new System.Windows.Forms.CheckBox();
		this.checkBoxDrawFill = new System.Windows.Forms.CheckBox();
		this.checkBoxInheritLineColor = new System.Windows.Forms.CheckBox();
		this.checkBoxDrawLine = new System.Windows.Forms.CheckBox();
		this.colorWellFillColor = new ZendeRel.Controls.ColorWell();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.colorWellLineColor = new ZendeRel.Controls.ColorWell();
		this.checkBoxInheritShadow = new System.Windows.Forms.CheckBox();
		this.checkBoxDrawShadow = new System.Windows.Forms.CheckBox();
		this.label3 = new System.Windows.Forms.Label();
		this.colorWellShadowColor = new ZendeRel.Controls.ColorWell();
		this.buttonXDefaultShadow = new DevComponents.DotNetBar.ButtonX();
		this.label4 = new System.Windows.Forms.Label();
		this.trackTextFuzziness = new MineTro.GUI.TrackText();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.pictureBox2 = new System.Windows.Forms.PictureBox();
		this.panelDropShadowControl = new System.Windows.Forms.Panel();
		this.label5 = new System.Windows.Forms.Label();
		this.numTextBoxShadowOffsetX = new ZendeRel.Controls.NumTextBox();
		this.numTextBoxShadowOffsetY = new ZendeRel.Controls.NumTextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.label7 = new System.Windows.Forms.Label();
		this.panelFill = new System.Windows.Forms.Panel();
		this.label8 = new System.Windows.Forms.Label();
		this.panelLine = new System.Windows.Forms.Panel();
		this.panelShadow = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
		this.panelFill.SuspendLayout();
		this.panelLine.SuspendLayout();
		this.panelShadow.SuspendLayout();
		this.SuspendLayout();
		// 
		// checkBoxInheritFillColor
		// 
		this.checkBoxInheritFillColor.AccessibleDescription = null;
		this.checkBoxInheritFillColor.AccessibleName = null;
		resources.ApplyResources(this.checkBoxInheritFillColor, "checkBoxInheritFillColor");
		this.checkBoxInheritFillColor.BackgroundImage = null;
		this.checkBoxInheritFillColor.Font = null;
		this.checkBoxInheritFillColor.Name = "checkBoxInheritFillColor";
		this.checkBoxInheritFillColor.UseVisualStyleBackColor = true;
		this.checkBoxInheritFillColor.CheckedChanged += new System.EventHandler(this.checkBoxInheritFillColor_CheckedChanged);
		// 
		// checkBoxDrawFill
		// 
		this.checkBoxDrawFill.AccessibleDescription = null;
		this.checkBoxDrawFill.AccessibleName = null;
		resources.ApplyResources(this.checkBoxDrawFill, "checkBoxDrawFill");
		this.checkBoxDrawFill.BackgroundImage = null;
		this.checkBoxDrawFill.Font = null;
		this.checkBoxDrawFill.Name = "checkBoxDrawFill";
		this.checkBoxDrawFill.UseVisualStyleBackColor = true;
		this.checkBoxDrawFill.CheckedChanged += new System.EventHandler(this.checkBoxDrawFill_CheckedChanged);
		// 
		// checkBoxInheritLineColor
		// 
		this.checkBoxInheritLineColor.AccessibleDescription = null;
		this.checkBoxInheritLineColor.AccessibleName = null;
		resources.ApplyResources(this.checkBoxInheritLineColor, "checkBoxInheritLineColor");
		this.checkBoxInheritLineColor.BackgroundImage = null;
		this.checkBoxInheritLineColor.Font = null;
		this.checkBoxInheritLineColor.Name = "checkBoxInheritLineColor";
		this.checkBoxInheritLineColor.UseVisualStyleBackColor = true;
		this.checkBoxInheritLineColor.CheckedChanged += new System.EventHandler(this.checkBoxInheritLineColor_CheckedChanged);
		// 
		// checkBoxDrawLine
		// 
		this.checkBoxDrawLine.AccessibleDescription = null;
		this.checkBoxDrawLine.AccessibleName = null;
		resources.ApplyResources(this.checkBoxDrawLine, "checkBoxDrawLine");
		this.checkBoxDrawLine.BackgroundImage = null;
		this.checkBoxDrawLine.Font = null;
		this.checkBoxDrawLine.Name = "checkBoxDrawLine";
		this.checkBoxDrawLine.UseVisualStyleBackColor = true;
		this.checkBoxDrawLine.CheckedChanged += new System.EventHandler(this.checkBoxDrawLine_CheckedChanged);
		// 
		// colorWellFillColor
		// 
		this.colorWellFillColor.AccessibleDescription = null;
		this.colorWellFillColor.AccessibleName = null;
		resources.ApplyResources(this.colorWellFillColor, "colorWellFillColor");
		this.colorWellFillColor.BackgroundImage = null;
		this.colorWellFillColor.Font = null;
		this.colorWellFillColor.MinimumSize = new System.Drawing.Size(15, 15);
		this.colorWellFillColor.Name = "colorWellFillColor";
		this.colorWellFillColor.WellColor = System.Drawing.Color.White;
		this.colorWellFillColor.WellColorChanged += new System.EventHandler(this.colorWellFillColor_WellColorChanged);
		// 
		// label1
		// 
		this.label1.AccessibleDescription = null;
		this.label1.AccessibleName = null;
		resources.ApplyResources(this.label1, "label1");
		this.label1.Font = null;
		this.label1.Name = "label1";
		// 
		// label2
		// 
		this.label2.AccessibleDescription = null;
		this.label2.AccessibleName = null;
		resources.ApplyResources(this.label2, "label2");
		this.label2.Font = null;
		this.label2.Name = "label2";
		// 
		// colorWellLineColor
		// 
		this.colorWellLineColor.AccessibleDescription = null;
		this.colorWellLineColor.AccessibleName = null;
		resources.ApplyResources(this.colorWellLineColor, "colorWellLineColor");
		this.colorWellLineColor.BackgroundImage = null;
		this.colorWellLineColor.Font = null;
		this.colorWellLineColor.MinimumSize = new System.Drawing.Size(15, 15);
		this.colorWellLineColor.Name = "colorWellLineColor";
		this.colorWellLineColor.WellColor = System.Drawing.Color.White;
		this.colorWellLineColor.WellColorChanged += new System.EventHandler(this.colorWellLineColor_WellColorChanged);
		// 
		// checkBoxInheritShadow
		// 
		this.checkBoxInheritShadow.AccessibleDescription = null;
		this.checkBoxInheritShadow.AccessibleName = null;
		resources.ApplyResources(this.checkBoxInheritShadow, "checkBoxInheritShadow");
		this.checkBoxInheritShadow.BackgroundImage = null;
		this.checkBoxInheritShadow.Font = null;
		this.checkBoxInheritShadow.Name = "checkBoxInheritShadow";
		this.checkBoxInheritShadow.UseVisualStyleBackColor = true;
		this.checkBoxInheritShadow.CheckedChanged += new System.EventHandler(this.checkBoxInheritShadow_CheckedChanged);
		// 
		// checkBoxDrawShadow
		// 
		this.checkBoxDrawShadow.AccessibleDescription = null;
		this.checkBoxDrawShadow.AccessibleName = null;
		resources.ApplyResources(this.checkBoxDrawShadow, "checkBoxDrawShadow");
		this.checkBoxDrawShadow.BackgroundImage = null;
		this.checkBoxDrawShadow.Font = null;
		this.checkBoxDrawShadow.Name = "checkBoxDrawShadow";
		this.checkBoxDrawShadow.UseVisualStyleBackColor = true;
		this.checkBoxDrawShadow.CheckedChanged += new System.EventHandler(this.checkBoxDrawShadow_CheckedChanged);
		// 
		// label3
		// 
		this.label3.AccessibleDescription = null;
		this.label3.AccessibleName = null;
		resources.ApplyResources(this.label3, "label3");
		this.label3.Font = null;
		this.label3.Name = "label3";
		// 
		// colorWellShadowColor
		// 
		this.colorWellShadowColor.AccessibleDescription = null;
		this.colorWellShadowColor.AccessibleName = null;
		resources.ApplyResources(this.colorWellShadowColor, "colorWellShadowColor");
		this.colorWellShadowColor.BackgroundImage = null;
		this.colorWellShadowColor.Font = null;
		this.colorWellShadowColor.MinimumSize = new System.Drawing.Size(15, 15);
		this.colorWellShadowColor.Name = "colorWellShadowColor";
		this.colorWellShadowColor.WellColor = System.Drawing.Color.White;
		this.colorWellShadowColor.WellColorChanged += new System.EventHandler(this.colorWellShadowColor_WellColorChanged);
		// 
		// buttonXDefaultShadow
		// 
		this.buttonXDefaultShadow.AccessibleDescription = null;
		this.buttonXDefaultShadow.AccessibleName = null;
		this.buttonXDefaultShadow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		resources.ApplyResources(this.buttonXDefaultShadow, "buttonXDefaultShadow");
		this.buttonXDefaultShadow.BackgroundImage = null;
		this.buttonXDefaultShadow.ColorScheme.DockSiteBackColorGradientAngle = 0;
		this.buttonXDefaultShadow.Font = null;
		this.buttonXDefaultShadow.Name = "buttonXDefaultShadow";
		this.buttonXDefaultShadow.Click += new System.EventHandler(this.buttonXDefaultShadow_Click);
		// 
		// label4
		// 
		this.label4.AccessibleDescription = null;
		this.label4.AccessibleName = null;
		resources.ApplyResources(this.label4, "label4");
		this.label4.Font = null;
		this.label4.Name = "label4";
		// 
		// trackTextFuzziness
		// 
		this.trackTextFuzziness.AccessibleDescription = null;
		this.trackTextFuzziness.AccessibleName = null;
		resources.ApplyResources(this.trackTextFuzziness, "trackTextFuzziness");
		this.trackTextFuzziness.BackgroundImage = null;
		this.trackTextFuzziness.Font = null;
		this.trackTextFuzziness.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
		this.trackTextFuzziness.MaxMarkers = 11;
		this.trackTextFuzziness.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
		this.trackTextFuzziness.Name = "trackTextFuzziness";
		this.trackTextFuzziness.Precision = 0;
		this.trackTextFuzziness.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
		this.trackTextFuzziness.ValueChanged += new System.EventHandler(this.trackTextFuzziness_ValueChanged);
		// 
		// pictureBox1
		// 
		this.pictureBox1.AccessibleDescription = null;
		this.pictureBox1.AccessibleName = null;
		resources.ApplyResources(this.pictureBox1, "pictureBox1");
		this.pictureBox1.BackgroundImage = null;
		this.pictureBox1.Font = null;
		this.pictureBox1.Image = global::SyvoRa.UIImages.Dot;
		this.pictureBox1.ImageLocation = null;
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.TabStop = false;
		// 
		// pictureBox2
		// 
		this.pictureBox2.AccessibleDescription = null;
		this.pictureBox2.AccessibleName = null;
		resources.ApplyResources(this.pictureBox2, "pictureBox2");
		this.pictureBox2.BackgroundImage = null;
		this.pictureBox2.Font = null;
		this.pictureBox2.Image = global::SyvoRa.Properties.Resources.DotBlurry;
		this.pictureBox2.ImageLocation = null;
		this.pictureBox2.Name = "pictureBox2";
		this.pictureBox2.TabStop = false;
		// 
		// panelDropShadowControl
		// 
		this.panelDropShadowControl.AccessibleDescription = null;
		this.panelDropShadowControl.AccessibleName = null;
		resources.ApplyResources(this.panelDropShadowControl, "panelDropShadowControl");
		this.panelDropShadowControl.BackColor = System.Drawing.Color.Khaki;
		this.panelDropShadowControl.BackgroundImage = null;
		this.panelDropShadowControl.Font = null;
		this.panelDropShadowControl.Name = "panelDropShadowControl";
		// 
		// label5
		// 
		this.label5.AccessibleDescription = null;
		this.label5.AccessibleName = null;
		resources.ApplyResources(this.label5, "label5");
		this.label5.Font = null;
		this.label5.Name = "label5";
		// 
		// numTextBoxShadowOffsetX
		// 
		this.numTextBoxShadowOffsetX.AcceptNull = true;
		this.numTextBoxShadowOffsetX.AccessibleDescription = null;
		this.numTextBoxShadowOffsetX.AccessibleName = null;
		resources.ApplyResources(this.numTextBoxShadowOffsetX, "numTextBoxShadowOffsetX");
		this.numTextBoxShadowOffsetX.BackgroundImage = null;
		this.numTextBoxShadowOffsetX.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
		this.numTextBoxShadowOffsetX.Font = null;
		this.numTextBoxShadowOffsetX.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
		this.numTextBoxShadowOffsetX.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
		this.numTextBoxShadowOffsetX.Name = "numTextBoxShadowOffsetX";
		this.numTextBoxShadowOffsetX.Precision = 0;
		this.numTextBoxShadowOffsetX.Value = null;
		this.numTextBoxShadowOffsetX.ValueChanged += new System.EventHandler(this.numTextBoxShadowOffsetX_ValueChanged);
		// 
		// numTextBoxShadowOffsetY
		// 
		this.numTextBoxShadowOffsetY.AcceptNull = true;
		this.numTextBoxShadowOffsetY.AccessibleDescription = null;
		this.numTextBoxShadowOffsetY.AccessibleName = null;
		resources.ApplyResources(this.numTextBoxShadowOffsetY, "numTextBoxShadowOffsetY");
		this.numTextBoxShadowOffsetY.BackgroundImage = null;
		this.numTextBoxShadowOffsetY.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
		this.numTextBoxShadowOffsetY.Font = null;
		this.numTextBoxShadowOffsetY.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
		this.numTextBoxShadowOffsetY.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
		this.numTextBoxShadowOffsetY.Name = "numTextBoxShadowOffsetY";
		this.numTextBoxShadowOffsetY.Precision = 0;
		this.numTextBoxShadowOffsetY.Value = null;
		this.numTextBoxShadowOffsetY.ValueChanged += new System.EventHandler(this.numTextBoxShadowOffsetX_ValueChanged);
		// 
		// label6
		// 
		this.label6.AccessibleDescription = null;
		this.label6.AccessibleName = null;
		resources.ApplyResources(this.label6, "label6");
		this.label6.Font = null;
		this.label6.Name = "label6";
		// 
		// label7
		// 
		this.label7.AccessibleDescription = null;
		this.label7.AccessibleName = null;
		resources.ApplyResources(this.label7, "label7");
		this.label7.Font = null;
		this.label7.Name = "label7";
		// 
		// panelFill
		// 
		this.panelFill.AccessibleDescription = null;
		this.panelFill.AccessibleName = null;
		resources.ApplyResources(this.panelFill, "panelFill");
		this.panelFill.BackgroundImage = null;
		this.panelFill.Controls.Add(this.checkBoxInheritFillColor);
		this.panelFill.Controls.Add(this.checkBoxDrawFill);
		this.panelFill.Controls.Add(this.colorWellFillColor);
		this.panelFill.Controls.Add(this.label1);
		this.panelFill.Font = null;
		this.panelFill.Name = "panelFill";
		// 
		// label8
		// 
		this.label8.AccessibleDescription = null;
		this.label8.AccessibleName = null;
		resources.ApplyResources(this.label8, "label8");
		this.label8.Font = null;
		this.label8.Name = "label8";
		// 
		// panelLine
		// 
		this.panelLine.AccessibleDescription = null;
		this.panelLine.AccessibleName = null;
		resources.ApplyResources(this.panelLine, "panelLine");
		this.panelLine.BackgroundImage = null;
		this.panelLine.Controls.Add(this.checkBoxInheritLineColor);
		this.panelLine.Controls.Add(this.checkBoxDrawLine);
		this.panelLine.Controls.Add(this.colorWellLineColor);
		this.panelLine.Controls.Add(this.label2);
		this.panelLine.Font = null;
		this.panelLine.Name = "panelLine";
		// 
		// panelShadow
		// 
		this.panelShadow.AccessibleDescription = null;
		this.panelShadow.AccessibleName = null;
		resources.ApplyResources(this.panelShadow, "panelShadow");
		this.panelShadow.BackgroundImage = null;
		this.panelShadow.Controls.Add(this.checkBoxInheritShadow);
		this.panelShadow.Controls.Add(this.checkBoxDrawShadow);
		this.panelShadow.Controls.Add(this.colorWellShadowColor);
		this.panelShadow.Controls.Add(this.label7);
		this.panelShadow.Controls.Add(this.label3);
		this.panelShadow.Controls.Add(this.label6);
		this.panelShadow.Controls.Add(this.buttonXDefaultShadow);
		this.panelShadow.Controls.Add(this.numTextBoxShadowOffsetY);
		this.panelShadow.Controls.Add(this.label4);
		this.panelShadow.Controls.Add(this.numTextBoxShadowOffsetX);
		this.panelShadow.Controls.Add(this.trackTextFuzziness);
		this.panelShadow.Controls.Add(this.label5);
		this.panelShadow.Controls.Add(this.pictureBox1);
		this.panelShadow.Controls.Add(this.panelDropShadowControl);
		this.panelShadow.Controls.Add(this.pictureBox2);
		this.panelShadow.Font = null;
		this.panelShadow.Name = "panelShadow";
		// 
		// BranchColorPanel
		// 
		this.AccessibleDescription = null;
		this.AccessibleName = null;
		resources.ApplyResources(this, "$this");
		this.BackgroundImage = null;
		this.Controls.Add(this.panelShadow);
		this.Controls.Add(this.panelLine);
		this.Controls.Add(this.panelFill);
		this.Font = null;
		this.Name = "BranchColorPanel";
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
		this.panelFill.ResumeLayout(false);
		this.panelFill.PerformLayout();
		this.panelLine.ResumeLayout(false);
		this.panelLine.PerformLayout();
		this.panelShadow.ResumeLayout(false);
		this.panelShadow.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	/// <summary>
	/// Each Set method below matches this signature and reads its control's value when it is
	/// called, so every graphic in one ProcessChanges pass gets the same value.
	/// </summary>
	private delegate void GraphicTarget(NMGraphic target);
	
	/// <summary>
	/// Only the controls are built here; they are first filled from the selection in
	/// OnCreateControl.
	/// </summary>
	public BranchColorPanel(IUIContext context) : base(context) {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private bool limitToBranches;
	/// <summary>
	/// True only while UpdateUI runs; ProcessChanges returns at once when it is set.
	/// </summary>
	private bool _isUpdating;
	/// <summary>
	/// The setter stores the value and nothing more, so the controls keep the old filter's tally
	/// until UpdateUI next runs.
	/// </summary>
	public bool LimitToBranches { get { return limitToBranches; } set { if (limitToBranches != value) { limitToBranches = value; } } }

	protected override void OnCreateControl() {
		base.OnCreateControl();
		// In the code shown here, this is the only refresh outside ProcessChanges.
		UpdateUI();
	}


	/// <summary>
	/// Rebuilds every control from the current selection. _isUpdating is held for the whole
	/// rebuild, so the CheckedChanged and WellColorChanged events raised here are ignored by
	/// ProcessChanges and are not written back into the graphics.
	/// </summary>
	private void UpdateUI() {
		_isUpdating = true;
		try {
			NMMap map = GetMap();
			NMMapsDoc mapsDoc = GetMapsDoc();
			GNUstep.Foundation.NSArray array = map == null ? null : map.SelectedGraphics();
			// With no map or an empty selection, the panels are disabled and the controls keep
			// their old values.
			if (map == null || array == null || array.Count() == 0) {
				panelFill.Enabled = false;
				panelLine.Enabled = false;
				panelShadow.Enabled = false;
				return;
			}
			bool inheritsFillColor1 = true;
			bool inheritsFillColor2 = true;
			bool drawsFill1 = true;
			bool drawsFill2 = true;
			// Starts false, so the fill group stays disabled unless at least one counted graphic
			// can draw fill. If LimitToBranches filters out every graphic, the fill and line
			// groups are disabled while the shadow group is still enabled.
			bool canDrawFill = false;
			Color fillColor = Color.Empty;
			bool fillColorEqual = true;
			bool inheritsStrokeColor1 = true;
			bool inheritsStrokeColor2 = true;
			bool drawsStroke1 = true;
			bool drawsStroke2 = true;
			bool canDrawStroke = false;
			Color strokeColor = Color.Empty;
			bool strokeColorEqual = true;
			bool inheritsShadow1 = true;
			bool inheritsShadow2 = true;
			bool drawsShadow1 = true;
			bool drawsShadow2 = true;
			Color shadowColor = Color.Empty;
			bool shadowColorEqual = true;
			// Set from the first counted graphic and then left alone, so later graphics never
			// change the fuzziness or offsets shown.
			GNUstep.AppKit.NSShadow shadow = null;
			// Each selected graphic clears the "1" flag of a pair when it lacks the property and
			// the "2" flag when it has it. Both still true means nothing was counted, and the
			// checkbox shows Checked. Only 1 true means all counted graphics have it, only 2 true
			// means none do, and both false means a mix, shown as Indeterminate.
			for (uint index = 0; index < array.Count(); ++index) {
				NMGraphic graphic = (NMGraphic)array.ObjectAtIndex(index);
				NMMapBranch branch = graphic.Branch();
				NMGraphic mainGraphic = branch.MainGraphic();
				// With LimitToBranches set, a graphic counts only when its branch's main graphic,
				// the branch itself or its enclosed text area is also selected. ProcessChanges
				// applies the same filter, so what is shown and what is changed stay the same set.
				if (limitToBranches && !array.ContainsObject(mainGraphic) && !array.ContainsObject(branch) && !array.ContainsObject(branch.EnclosedTextArea())) continue;
				// A selected enclosed text area stands for its branch's main graphic, so the main
				// graphic's fill, line and shadow are read instead.
				if (graphic == branch.EnclosedTextArea()) graphic = branch.MainGraphic();
				if (graphic.CanDrawFill()) {
					canDrawFill = true;
					if (graphic.InheritsFill())
						inheritsFillColor2 = false;
					else
						inheritsFillColor1 = false;
					if (graphic.DrawsFill()) {
						drawsFill2 = false;
						// Color.Empty marks that no color has been taken yet. Later graphics only
						// compare against the first color taken, so one mismatch leaves
						// fillColorEqual false.
						if (fillColor == Color.Empty)
							fillColor = (Color)graphic.InheritedFillColor();
						else
							fillColorEqual &= fillColor == (Color)graphic.InheritedFillColor();
					}
					else
						drawsFill1 = false;
				}
				if (graphic.CanDrawStroke()) {
					canDrawStroke = true;
					if (graphic.InheritsStroke())
						inheritsStrokeColor2 = false;
					else
						inheritsStrokeColor1 = false;
					if (graphic.DrawsStroke()) {
						drawsStroke2 = false;
						if (strokeColor == Color.Empty)
							strokeColor = (Color)graphic.InheritedStrokeColor();
						else
							strokeColorEqual &= strokeColor == (Color)graphic.InheritedStrokeColor();
					}
					else
						drawsStroke1 = false;
				}
				// This is taken even when the graphic does not draw a shadow, so the offsets shown
				// may come from a graphic whose shadow is off.
				if (shadow == null) shadow = graphic.InheritedShadow();
				if (graphic.InheritsShadow())
					inheritsShadow2 = false;
				else
					inheritsShadow1 = false;
				if (graphic.DrawsShadow()) {
					drawsShadow2 = false;
					if (shadowColor == Color.Empty)
						shadowColor = (Color)graphic.InheritedShadow().ShadowColor();
					else
						shadowColorEqual &= shadowColor == (Color)graphic.InheritedShadow().ShadowColor();
				}
				else
					drawsShadow1 = false;
			}
			// This is an assignment, not a comparison. The panel is enabled only when some graphic
			// can draw fill, and the color well's state is set only in that case.
			if (panelFill.Enabled = canDrawFill) colorWellFillColor.Enabled = !inheritsFillColor1;
			// Example: one graphic inherits fill and another does not. The first clears
			// inheritsFillColor2 and the second clears inheritsFillColor1, so neither flag is true
			// and the checkbox shows Indeterminate.
			checkBoxInheritFillColor.CheckState = inheritsFillColor1 ? CheckState.Checked : inheritsFillColor2 ? CheckState.Unchecked : CheckState.Indeterminate;
			checkBoxDrawFill.CheckState = drawsFill1 ? CheckState.Checked : drawsFill2 ? CheckState.Unchecked : CheckState.Indeterminate;
			// If the colors are mixed or none was found, the well shows the document's default
			// graphic color rather than any one graphic's color.
			colorWellFillColor.WellColor = fillColorEqual && fillColor != Color.Empty ? fillColor : (Color)mapsDoc.DefaultGraphicColor();
			if (panelLine.Enabled = canDrawStroke) colorWellLineColor.Enabled = !inheritsStrokeColor1;
			checkBoxInheritLineColor.CheckState = inheritsStrokeColor1 ? CheckState.Checked : inheritsStrokeColor2 ? CheckState.Unchecked : CheckState.Indeterminate;
			checkBoxDrawLine.CheckState = drawsStroke1 ? CheckState.Checked : drawsStroke2 ? CheckState.Unchecked : CheckState.Indeterminate;
			colorWellLineColor.WellColor = strokeColorEqual && strokeColor != Color.Empty ? strokeColor : (Color)mapsDoc.DefaultStrokeColor();
			// Every graphic takes part in the shadow tally, because no CanDraw check guards it. So
			// the shadow panel is always enabled once the selection is not empty.
			panelShadow.Enabled = true;
			colorWellShadowColor.Enabled = !inheritsShadow1;
			checkBoxInheritShadow.CheckState = inheritsShadow1 ? CheckState.Checked : inheritsShadow2 ? CheckState.Unchecked : CheckState.Indeterminate;
			checkBoxDrawShadow.CheckState = drawsShadow1 ? CheckState.Checked : drawsShadow2 ? CheckState.Unchecked : CheckState.Indeterminate;
			// Shadow colors fall back to the shadow preferences rather than to a document default.
			// That matches what the default-shadow button applies.
			colorWellShadowColor.WellColor = shadowColorEqual && shadowColor != Color.Empty ? shadowColor : (Color)NMPreferences.cls_Shadow().ShadowColor();
			// Fuzziness and offset are shown as the first counted graphic has them; the Y box
			// counts downwards, the model's offset upwards.
			if (shadow != null) {
				trackTextFuzziness.Value = (decimal)shadow.ShadowBlurRadius();
				numTextBoxShadowOffsetX.Value = (decimal)shadow.ShadowOffset().width;
				// Example: a model offset of (3, -4) shows 3 in the X box and 4 in the Y box.
				numTextBoxShadowOffsetY.Value = -(decimal)shadow.ShadowOffset().height;
			}
		}
		finally {
			// This is reset in finally, so an exception during the rebuild does not leave the
			// panel deaf to user edits.
			_isUpdating = false;
		}
	}

	/// <summary>
	/// Applies targetMethod to each selected graphic, using the same branch filter and text-area
	/// redirect as UpdateUI, and then refreshes the panel. The refresh turns a mixed selection into
	/// its new settled state.
	/// </summary>
	private void ProcessChanges(GraphicTarget targetMethod) {
		// The map is fetched before the _isUpdating check; while UpdateUI runs, nothing else here
		// uses it.
		NMMap map = GetMap();
		// This guard must stay. Without it, the control changes made by UpdateUI would be pushed
		// into every selected graphic.
		if (_isUpdating) return;
		if (map != null) {
			// The selection is fetched again on every pass and for every ContainsObject test,
			// instead of once before the loop like UpdateUI does.
			for (uint index = 0; index < map.SelectedGraphics().Count(); ++index) {
				NMGraphic graphic = (NMGraphic)map.SelectedGraphics().ObjectAtIndex(index);
				if (limitToBranches && !map.SelectedGraphics().ContainsObject(graphic.Branch().MainGraphic()) && !map.SelectedGraphics().ContainsObject(graphic.Branch()) && !map.SelectedGraphics().ContainsObject(graphic.Branch().EnclosedTextArea()))
					continue;
				// If a branch's text area and its main graphic are both selected, the main graphic
				// is reached twice, and targetMethod runs on it twice with the same value.
				if (graphic == graphic.Branch().EnclosedTextArea()) graphic = graphic.Branch().MainGraphic();
				targetMethod(graphic);
			}
			// This refresh runs only when a map exists, and only after every graphic has been
			// changed. That is why the checkboxes settle from Indeterminate to the state the user
			// picked.
			UpdateUI();
		}
	}

	/// <summary>
	/// CheckBox.Checked is true for both Checked and Indeterminate. Because ThreeState is not set,
	/// a user click only moves between Checked and Unchecked, and Indeterminate is set only by
	/// UpdateUI, whose events ProcessChanges ignores.
	/// </summary>
	private void checkBoxInheritFillColor_CheckedChanged(object sender, EventArgs e) {
		// Only an explicit Unchecked enables the well. Indeterminate leaves it disabled, the same
		// way UpdateUI treats a mixed selection.
		colorWellFillColor.Enabled = checkBoxInheritFillColor.CheckState == CheckState.Unchecked;
		ProcessChanges(SetInheritsFill);
	}

	private void SetInheritsFill(NMGraphic graphic) {
		// Every counted graphic gets the same flag. After a mixed selection is changed, they all
		// match.
		graphic.PublicSetInheritsFill(checkBoxInheritFillColor.Checked);
	}

	private void checkBoxInheritLineColor_CheckedChanged(object sender, EventArgs e) {
		colorWellLineColor.Enabled = checkBoxInheritLineColor.CheckState == CheckState.Unchecked;
		ProcessChanges(SetInheritsStroke);
	}

	private void SetInheritsStroke(NMGraphic graphic) {
		graphic.PublicSetInheritsStroke(checkBoxInheritLineColor.Checked);
	}

	private void colorWellFillColor_WellColorChanged(object sender, EventArgs e) {
		ProcessChanges(SetFillColor);
	}

	private void SetFillColor(NMGraphic graphic) {
		// The well's System.Drawing color is cast to NSColor for each graphic. Every counted
		// graphic, including those that inherit fill, gets the color.
		graphic.PublicSetFillColor((NSColor)colorWellFillColor.WellColor);
	}

	private void colorWellLineColor_WellColorChanged(object sender, EventArgs e) {
		ProcessChanges(SetStrokeColor);
	}

	private void SetStrokeColor(NMGraphic graphic) {
		// Like the fill color, this is written to every counted graphic, whether it inherits its
		// stroke or not.
		graphic.PublicSetStrokeColor((NSColor)colorWellLineColor.WellColor);
	}

	private void checkBoxDrawFill_CheckedChanged(object sender, EventArgs e) {
		ProcessChanges(SetDrawsFill);
	}

	private void SetDrawsFill(NMGraphic graphic) {
		// Example: two graphics, one filled and one not; checking the box turns fill on for both.
		graphic.PublicSetDrawsFill(checkBoxDrawFill.Checked);
	}

	private void checkBoxDrawLine_CheckedChanged(object sender, EventArgs e) {
		ProcessChanges(SetDrawsStroke);
	}

	private void SetDrawsStroke(NMGraphic graphic) {
		graphic.PublicSetDrawsStroke(checkBoxDrawLine.Checked);
	}

	private void colorWellShadowColor_WellColorChanged(object sender, EventArgs e) {
		ProcessChanges(SetShadowColor);
	}

	private void SetShadowColor(NMGraphic graphic) {
		graphic.PublicSetShadowColor((NSColor)colorWellShadowColor.WellColor);
	}

	private void trackTextFuzziness_ValueChanged(object sender, EventArgs e) {
		ProcessChanges(SetShadowBlurFuzziness);
	}

	private void SetShadowBlurFuzziness(NMGraphic graphic) {
		// The decimal value, from 0 to 100 with no decimals, is narrowed to float for the model.
		graphic.PublicSetShadowBlurRadius((float)trackTextFuzziness.Value);
	}

	/// <summary>
	/// Both offset boxes raise this handler. SetShadowOffset reads both, so an edit in either box
	/// writes the full offset pair.
	/// </summary>
	private void numTextBoxShadowOffsetX_ValueChanged(object sender, EventArgs e) {
		ProcessChanges(SetShadowOffset);
	}

	private void SetShadowOffset(NMGraphic graphic) {
		// An empty offset box (AcceptNull) is sent as 0. The Y box counts downwards, the model's
		// offset upwards.
		graphic.PublicSetShadowOffset(new Foundation.NSSize((float)numTextBoxShadowOffsetX.Value.GetValueOrDefault(), -(float)numTextBoxShadowOffsetY.Value.GetValueOrDefault()));
	}

	private void checkBoxInheritShadow_CheckedChanged(object sender, EventArgs e) {
		// As with fill and line, only an explicit Unchecked enables the shadow color well.
		colorWellShadowColor.Enabled = checkBoxInheritShadow.CheckState == CheckState.Unchecked;
		ProcessChanges(SetInheritsShadow);
	}

	private void SetInheritsShadow(NMGraphic graphic) {
		// This calls SetInheritsShadow directly, while the other setters here go through
		// Public-prefixed methods.
		graphic.SetInheritsShadow(checkBoxInheritShadow.Checked);
	}

	private void checkBoxDrawShadow_CheckedChanged(object sender, EventArgs e) {
		ProcessChanges(SetDrawsShadow);
	}

	private void SetDrawsShadow(NMGraphic graphic) {
		// Turns the shadow on or off for every counted graphic. The color, fuzziness and offsets
		// are left as they are.
		graphic.PublicSetDrawsShadow(checkBoxDrawShadow.Checked);
	}

	private void buttonXDefaultShadow_Click(object sender, EventArgs e) {
		// This sets only the well, and its WellColorChanged event then applies the default color
		// to the selection through ProcessChanges.
		colorWellShadowColor.WellColor = (Color)NMPreferences.cls_Shadow().ShadowColor();
	}

}
}
