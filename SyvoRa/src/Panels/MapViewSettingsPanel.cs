/*
 * Keeps a grid of map display-option checkboxes in step with the map returned by GetMap, and
 * writes the user's changes back to that map. Each option has a display box and a "use document
 * setting" box. UpdateUI reads every option from the map and sets both boxes through
 * ProcessElement. The display boxes' CheckedChanged handlers pass the map's current value and its
 * setter to ProcessDisplayOptionChanged. Notifications from ObjectiveCBridge.Observers are
 * subscribed only while the window handle exists, and they call UpdateUI again when they concern
 * this panel's map. Two master boxes set every enabled box in a column, which runs each box's own
 * handler in turn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.GUI;

namespace SyvoRa.Panels
{
	public partial class MapViewSettingsPanel : BasePanel
	{

		/// <summary>
		/// Shape shared by the map setters: the value first, then 1 to store it on the map or -1,
		/// as the inherit handler passes, to go back to the document setting.
		/// </summary>
		private delegate void SetDisplayOptionDelegate(bool value, int forceLocal);

		#region auto-generated

		/// <summary>
		/// InitializeComponent never assigns this field, so it stays null there; Dispose checks for
		/// null before disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CheckBox checkBoxShadow;
		private CheckBox checkBoxAttachedGraphic;
		private CheckBox checkBoxLinkLine;
		private CheckBox checkBoxScreenwriterIndicators;
		private CheckBox checkBoxTextIndicators;
		private CheckBox checkBoxPercentage;
		private CheckBox checkBoxPriorities;
		private CheckBox checkBoxCheckboxes;
		private PictureBox pictureBox13;
		private PictureBox pictureBox10;
		private PictureBox pictureBox9;
		private PictureBox pictureBox6;
		private PictureBox pictureBox7;
		private PictureBox pictureBox8;
		private PictureBox pictureBox5;
		private Panel panel2;
		private PictureBox pictureBox4;
		private PictureBox pictureBox3;
		private PictureBox pictureBox2;
		private PictureBox pictureBox1;
		private Label label2;
		private Label label1;
		private Panel panel1;
		private Panel panel3;
		private Label label4;
		/// <summary>
		/// Inherit boxes, one per display option; UpdateUI pairs each with its display box when it
		/// calls ProcessElement.
		/// </summary>
		private CheckBox checkBoxUseDocumentSettingCheckBoxes;
		private CheckBox checkBoxUseDocumentSettingPriorities;
		private CheckBox checkBoxUseDocumentSettingPercentageComplete;
		private CheckBox checkBoxUseDocumentSettingTextIndicators;
		private CheckBox checkBoxUseDocumentSettingScreenwriterTextIndicators;
		private CheckBox checkBoxUseDocumentSettingLinkLines;
		private CheckBox checkBoxUseDocumentSettingAttachedGraphics;
		private CheckBox checkBoxUseDocumentSettingShadows;
		private CheckBox checkBoxBoundaries;
		private PictureBox pictureBox11;
		private CheckBox checkBoxUseDocumentSettingBoundaries;
		/// <summary>
		/// Master boxes that copy their own state to every enabled box of one column.
		/// </summary>
		private CheckBox checkBoxUseDocumentSettingCheckUncheckAll;
		private CheckBox checkBoxOptionCheckUncheckAll;
		private System.Windows.Forms.Label labelUseDocumentSettingCheckUncheckAll;
		private System.Windows.Forms.Label labelDisplayOptionCheckUncheckAll;
		private System.Windows.Forms.CheckBox checkBoxOutlineNumber;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxUseDocumentSettingOutlineNumbers;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base control always releases its own
			// resources.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls from the resource manager and holds the three DimGray panels to one
		/// pixel wide as separators. Every checkbox's CheckedChanged handler is wired here, so
		/// Checked assignments made later in code by UpdateUI and by the master boxes reach the
		/// same handlers as clicks do. Layout is suspended while the controls are added and resumed
		/// once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapViewSettingsPanel));
			this.checkBoxShadow = new System.Windows.Forms.CheckBox();
			this.checkBoxAttachedGraphic = new System.Windows.Forms.CheckBox();
			this.checkBoxLinkLine = new System.Windows.Forms.CheckBox();
			this.checkBoxScreenwriterIndicators = new System.Windows.Forms.CheckBox();
			this.checkBoxTextIndicators = new System.Windows.Forms.CheckBox();
			this.checkBoxPercentage = new System.Windows.Forms.CheckBox();
			this.checkBoxPriorities = new System.Windows.Forms.CheckBox();
			this.checkBoxCheckboxes = new System.Windows.Forms.CheckBox();
			this.pictureBox13 = new System.Windows.Forms.PictureBox();
			this.pictureBox10 = new System.Windows.Forms.PictureBox();
			this.pictureBox9 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.pictureBox8 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.checkBoxUseDocumentSettingCheckBoxes = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingPriorities = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingPercentageComplete = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingTextIndicators = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingScreenwriterTextIndicators = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingLinkLines = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingAttachedGraphics = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingShadows = new System.Windows.Forms.CheckBox();
			this.checkBoxBoundaries = new System.Windows.Forms.CheckBox();
			this.pictureBox11 = new System.Windows.Forms.PictureBox();
			this.checkBoxUseDocumentSettingBoundaries = new System.Windows.Forms.CheckBox();
			this.checkBoxUseDocumentSettingCheckUncheckAll = new System.Windows.Forms.CheckBox();
			this.checkBoxOptionCheckUncheckAll = new System.Windows.Forms.CheckBox();
			this.labelUseDocumentSettingCheckUncheckAll = new System.Windows.Forms.Label();
			this.labelDisplayOptionCheckUncheckAll = new System.Windows.Forms.Label();
			this.checkBoxOutlineNumber = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxUseDocumentSettingOutlineNumbers = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxShadow
			// 
			resources.ApplyResources(this.checkBoxShadow, "checkBoxShadow");
			this.checkBoxShadow.Name = "checkBoxShadow";
			this.checkBoxShadow.UseVisualStyleBackColor = true;
			this.checkBoxShadow.CheckedChanged += new System.EventHandler(this.checkBoxShadow_CheckedChanged);
			// 
			// checkBoxAttachedGraphic
			// 
			resources.ApplyResources(this.checkBoxAttachedGraphic, "checkBoxAttachedGraphic");
			this.checkBoxAttachedGraphic.Name = "checkBoxAttachedGraphic";
			this.checkBoxAttachedGraphic.UseVisualStyleBackColor = true;
			this.checkBoxAttachedGraphic.CheckedChanged += new System.EventHandler(this.checkBoxAttachedGraphic_CheckedChanged);
			// 
			// checkBoxLinkLine
			// 
			resources.ApplyResources(this.checkBoxLinkLine, "checkBoxLinkLine");
			this.checkBoxLinkLine.Name = "checkBoxLinkLine";
			this.checkBoxLinkLine.UseVisualStyleBackColor = true;
			this.checkBoxLinkLine.CheckedChanged += new System.EventHandler(this.checkBoxLinkLine_CheckedChanged);
			// 
			// checkBoxScreenwriterIndicators
			// 
			resources.ApplyResources(this.checkBoxScreenwriterIndicators, "checkBoxScreenwriterIndicators");
			this.checkBoxScreenwriterIndicators.Name = "checkBoxScreenwriterIndicators";
			this.checkBoxScreenwriterIndicators.UseVisualStyleBackColor = true;
			this.checkBoxScreenwriterIndicators.CheckedChanged += new System.EventHandler(this.checkBoxScreenwriterIndicators_CheckedChanged);
			// 
			// checkBoxTextIndicators
			// 
			resources.ApplyResources(this.checkBoxTextIndicators, "checkBoxTextIndicators");
			this.checkBoxTextIndicators.Name = "checkBoxTextIndicators";
			this.checkBoxTextIndicators.UseVisualStyleBackColor = true;
			this.checkBoxTextIndicators.CheckedChanged += new System.EventHandler(this.checkBoxTextIndicators_CheckedChanged);
			// 
			// checkBoxPercentage
			// 
			resources.ApplyResources(this.checkBoxPercentage, "checkBoxPercentage");
			this.checkBoxPercentage.Name = "checkBoxPercentage";
			this.checkBoxPercentage.UseVisualStyleBackColor = true;
			this.checkBoxPercentage.CheckedChanged += new System.EventHandler(this.checkBoxPercentage_CheckedChanged);
			// 
			// checkBoxPriorities
			// 
			resources.ApplyResources(this.checkBoxPriorities, "checkBoxPriorities");
			this.checkBoxPriorities.Name = "checkBoxPriorities";
			this.checkBoxPriorities.UseVisualStyleBackColor = true;
			this.checkBoxPriorities.CheckedChanged += new System.EventHandler(this.checkBoxPriorities_CheckedChanged);
			// 
			// checkBoxCheckboxes
			// 
			resources.ApplyResources(this.checkBoxCheckboxes, "checkBoxCheckboxes");
			this.checkBoxCheckboxes.Name = "checkBoxCheckboxes";
			this.checkBoxCheckboxes.UseVisualStyleBackColor = true;
			this.checkBoxCheckboxes.CheckedChanged += new System.EventHandler(this.checkBoxCheckboxes_CheckedChanged);
			// 
			// pictureBox13
			// 
			resources.ApplyResources(this.pictureBox13, "pictureBox13");
			this.pictureBox13.Image = global::SyvoRa.Properties.Resources.DotBlurry;
			this.pictureBox13.Name = "pictureBox13";
			this.pictureBox13.TabStop = false;
			// 
			// pictureBox10
			// 
			this.pictureBox10.Image = global::SyvoRa.Properties.Resources.LinkCursor;
			resources.ApplyResources(this.pictureBox10, "pictureBox10");
			this.pictureBox10.Name = "pictureBox10";
			this.pictureBox10.TabStop = false;
			// 
			// pictureBox9
			// 
			this.pictureBox9.Image = global::SyvoRa.Properties.Resources.ScreenWriterIndicator;
			resources.ApplyResources(this.pictureBox9, "pictureBox9");
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.TabStop = false;
			// 
			// pictureBox6
			// 
			this.pictureBox6.Image = global::SyvoRa.Properties.Resources._1;
			resources.ApplyResources(this.pictureBox6, "pictureBox6");
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.TabStop = false;
			// 
			// pictureBox7
			// 
			this.pictureBox7.Image = global::SyvoRa.Properties.Resources._2;
			resources.ApplyResources(this.pictureBox7, "pictureBox7");
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.TabStop = false;
			// 
			// pictureBox8
			// 
			this.pictureBox8.Image = global::SyvoRa.Properties.Resources._3;
			resources.ApplyResources(this.pictureBox8, "pictureBox8");
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.TabStop = false;
			// 
			// pictureBox5
			// 
			this.pictureBox5.Image = global::SyvoRa.Properties.Resources.TextIndicator;
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.DimGray;
			resources.ApplyResources(this.panel2, "panel2");
            this.panel2.MaximumSize = new System.Drawing.Size(1, 0);
            this.panel2.MinimumSize = new System.Drawing.Size(1, 0);
			this.panel2.Name = "panel2";
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = global::SyvoRa.Properties.Resources.CheckBoxChecked;
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::SyvoRa.Properties.Resources.CheckBoxUnchecked;
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::SyvoRa.Properties.Resources.CheckMixed;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::SyvoRa.Properties.Resources.PercentCompleteIndicator;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.DimGray;
			resources.ApplyResources(this.panel1, "panel1");
            this.panel1.MaximumSize = new System.Drawing.Size(1, 245);
            this.panel1.MinimumSize = new System.Drawing.Size(1, 220);
			this.panel1.Name = "panel1";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.DimGray;
			resources.ApplyResources(this.panel3, "panel3");
            this.panel3.MaximumSize = new System.Drawing.Size(1, 245);
            this.panel3.MinimumSize = new System.Drawing.Size(1, 220);
			this.panel3.Name = "panel3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// checkBoxUseDocumentSettingCheckBoxes
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingCheckBoxes, "checkBoxUseDocumentSettingCheckBoxes");
			this.checkBoxUseDocumentSettingCheckBoxes.Name = "checkBoxUseDocumentSettingCheckBoxes";
			this.checkBoxUseDocumentSettingCheckBoxes.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingCheckBoxes.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingCheckBoxes_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingPriorities
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingPriorities, "checkBoxUseDocumentSettingPriorities");
			this.checkBoxUseDocumentSettingPriorities.Name = "checkBoxUseDocumentSettingPriorities";
			this.checkBoxUseDocumentSettingPriorities.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingPriorities.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingPriorities_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingPercentageComplete
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingPercentageComplete, "checkBoxUseDocumentSettingPercentageComplete");
			this.checkBoxUseDocumentSettingPercentageComplete.Name = "checkBoxUseDocumentSettingPercentageComplete";
			this.checkBoxUseDocumentSettingPercentageComplete.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingPercentageComplete.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingPercentageComplete_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingTextIndicators
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingTextIndicators, "checkBoxUseDocumentSettingTextIndicators");
			this.checkBoxUseDocumentSettingTextIndicators.Name = "checkBoxUseDocumentSettingTextIndicators";
			this.checkBoxUseDocumentSettingTextIndicators.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingTextIndicators.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingTextIndicators_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingScreenwriterTextIndicators
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingScreenwriterTextIndicators, "checkBoxUseDocumentSettingScreenwriterTextIndicators");
			this.checkBoxUseDocumentSettingScreenwriterTextIndicators.Name = "checkBoxUseDocumentSettingScreenwriterTextIndicators";
			this.checkBoxUseDocumentSettingScreenwriterTextIndicators.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingScreenwriterTextIndicators.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingScreenwriterTextIndicators_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingLinkLines
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingLinkLines, "checkBoxUseDocumentSettingLinkLines");
			this.checkBoxUseDocumentSettingLinkLines.Name = "checkBoxUseDocumentSettingLinkLines";
			this.checkBoxUseDocumentSettingLinkLines.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingLinkLines.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingLinkLines_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingAttachedGraphics
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingAttachedGraphics, "checkBoxUseDocumentSettingAttachedGraphics");
			this.checkBoxUseDocumentSettingAttachedGraphics.Name = "checkBoxUseDocumentSettingAttachedGraphics";
			this.checkBoxUseDocumentSettingAttachedGraphics.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingAttachedGraphics.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingAttachedGraphics_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingShadows
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingShadows, "checkBoxUseDocumentSettingShadows");
			this.checkBoxUseDocumentSettingShadows.Name = "checkBoxUseDocumentSettingShadows";
			this.checkBoxUseDocumentSettingShadows.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingShadows.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingShadows_CheckedChanged);
			// 
			// checkBoxBoundaries
			// 
			resources.ApplyResources(this.checkBoxBoundaries, "checkBoxBoundaries");
			this.checkBoxBoundaries.Name = "checkBoxBoundaries";
			this.checkBoxBoundaries.UseVisualStyleBackColor = true;
			this.checkBoxBoundaries.CheckedChanged += new System.EventHandler(this.checkBoxBoundaries_CheckedChanged);
			// 
			// pictureBox11
			// 
			this.pictureBox11.Image = global::SyvoRa.Properties.Resources.BranchBoundary;
			resources.ApplyResources(this.pictureBox11, "pictureBox11");
			this.pictureBox11.Name = "pictureBox11";
			this.pictureBox11.TabStop = false;
			// 
			// checkBoxUseDocumentSettingBoundaries
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingBoundaries, "checkBoxUseDocumentSettingBoundaries");
			this.checkBoxUseDocumentSettingBoundaries.Name = "checkBoxUseDocumentSettingBoundaries";
			this.checkBoxUseDocumentSettingBoundaries.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingBoundaries.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingBoundaries_CheckedChanged);
			// 
			// checkBoxUseDocumentSettingCheckUncheckAll
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingCheckUncheckAll, "checkBoxUseDocumentSettingCheckUncheckAll");
			this.checkBoxUseDocumentSettingCheckUncheckAll.Name = "checkBoxUseDocumentSettingCheckUncheckAll";
			this.checkBoxUseDocumentSettingCheckUncheckAll.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingCheckUncheckAll.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingCheckUncheckAll_CheckedChanged);
			// 
			// checkBoxOptionCheckUncheckAll
			// 
			resources.ApplyResources(this.checkBoxOptionCheckUncheckAll, "checkBoxOptionCheckUncheckAll");
			this.checkBoxOptionCheckUncheckAll.Name = "checkBoxOptionCheckUncheckAll";
			this.checkBoxOptionCheckUncheckAll.UseVisualStyleBackColor = true;
			this.checkBoxOptionCheckUncheckAll.CheckedChanged += new System.EventHandler(this.checkBoxOptionCheckUncheckAll_CheckedChanged);
			// 
			// labelUseDocumentSettingCheckUncheckAll
			// 
			resources.ApplyResources(this.labelUseDocumentSettingCheckUncheckAll, "labelUseDocumentSettingCheckUncheckAll");
			this.labelUseDocumentSettingCheckUncheckAll.Name = "labelUseDocumentSettingCheckUncheckAll";
			// 
			// labelDisplayOptionCheckUncheckAll
			// 
			resources.ApplyResources(this.labelDisplayOptionCheckUncheckAll, "labelDisplayOptionCheckUncheckAll");
			this.labelDisplayOptionCheckUncheckAll.Name = "labelDisplayOptionCheckUncheckAll";
			// 
			// checkBoxOutlineNumber
			// 
			resources.ApplyResources(this.checkBoxOutlineNumber, "checkBoxOutlineNumber");
			this.checkBoxOutlineNumber.Name = "checkBoxOutlineNumber";
			this.checkBoxOutlineNumber.UseVisualStyleBackColor = true;
			this.checkBoxOutlineNumber.CheckedChanged += new System.EventHandler(this.checkBoxOutlineNumber_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// checkBoxUseDocumentSettingOutlineNumbers
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingOutlineNumbers, "checkBoxUseDocumentSettingOutlineNumbers");
			this.checkBoxUseDocumentSettingOutlineNumbers.Name = "checkBoxUseDocumentSettingOutlineNumbers";
			this.checkBoxUseDocumentSettingOutlineNumbers.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingOutlineNumbers.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingOutlineNumbers_CheckedChanged);
			// 
			// MapViewSettingsPanel
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.labelDisplayOptionCheckUncheckAll);
			this.Controls.Add(this.labelUseDocumentSettingCheckUncheckAll);
			this.Controls.Add(this.checkBoxOptionCheckUncheckAll);
			this.Controls.Add(this.checkBoxUseDocumentSettingCheckUncheckAll);
			this.Controls.Add(this.checkBoxUseDocumentSettingBoundaries);
			this.Controls.Add(this.pictureBox11);
			this.Controls.Add(this.checkBoxBoundaries);
			this.Controls.Add(this.checkBoxUseDocumentSettingOutlineNumbers);
			this.Controls.Add(this.checkBoxUseDocumentSettingShadows);
			this.Controls.Add(this.checkBoxUseDocumentSettingAttachedGraphics);
			this.Controls.Add(this.checkBoxUseDocumentSettingLinkLines);
			this.Controls.Add(this.checkBoxUseDocumentSettingScreenwriterTextIndicators);
			this.Controls.Add(this.checkBoxUseDocumentSettingTextIndicators);
			this.Controls.Add(this.checkBoxUseDocumentSettingPercentageComplete);
			this.Controls.Add(this.checkBoxUseDocumentSettingPriorities);
			this.Controls.Add(this.checkBoxUseDocumentSettingCheckBoxes);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.checkBoxOutlineNumber);
			this.Controls.Add(this.checkBoxShadow);
			this.Controls.Add(this.checkBoxAttachedGraphic);
			this.Controls.Add(this.checkBoxLinkLine);
			this.Controls.Add(this.checkBoxScreenwriterIndicators);
			this.Controls.Add(this.checkBoxTextIndicators);
			this.Controls.Add(this.checkBoxPercentage);
			this.Controls.Add(this.checkBoxPriorities);
			this.Controls.Add(this.checkBoxCheckboxes);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pictureBox13);
			this.Controls.Add(this.pictureBox10);
			this.Controls.Add(this.pictureBox9);
			this.Controls.Add(this.pictureBox6);
			this.Controls.Add(this.pictureBox7);
			this.Controls.Add(this.pictureBox8);
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel1);
			this.Name = "MapViewSettingsPanel";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion


		/// <summary>
		/// The window handle does not exist yet, so no notifications are subscribed until
		/// OnHandleCreated runs.
		/// </summary>
		public MapViewSettingsPanel(IUIContext context) : base(context)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Subscriptions live only while the window handle exists, so a panel without a handle
		/// never gets callbacks; UpdateUI runs right after so the boxes start in step with the map.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			HookUpDisplayOptionChangedEvents();
            UpdateUI();
		}

		/// <summary>
		/// A handle can be recreated, which fires OnHandleCreated again; unhooking here keeps one
		/// subscription per live handle instead of stacking duplicates.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			UnhookDisplayOptionChangedEvents();
		}

		/// <summary>
		/// Boundaries, outline numbers and shadows post no notification of their own, only a redraw
		/// of the map, which is observed for them.
		/// </summary>
		private void HookUpDisplayOptionChangedEvents()
		{
			ObjectiveCBridge.Observers["HideAttachedGraphicsChangedNotification"] += OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HideCheckboxesChangedNotification"] += OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HidePercentageCompleteChangedNotification"] += OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HidePrioritiesChangedNotification"] += OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HideSWTextIndicatorsChangedNotification"] += OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HideTextIndicatorsChangedNotification"] += OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["ShowLinkLinesChangedNotification"] += OnDisplayOptionChanged;
			// Any redraw of this map therefore refreshes all ten options, not only the three that
			// have no notification of their own.
			ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] += OnDisplayOptionChanged;
		}

		/// <summary>
		/// Must remove exactly the handlers added on handle creation, or the global observer list
		/// keeps a reference to this panel.
		/// </summary>
		private void UnhookDisplayOptionChangedEvents()
		{
			ObjectiveCBridge.Observers["HideAttachedGraphicsChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HideCheckboxesChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HidePercentageCompleteChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HidePrioritiesChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HideSWTextIndicatorsChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["HideTextIndicatorsChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["ShowLinkLinesChangedNotification"] -= OnDisplayOptionChanged;
			ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] -= OnDisplayOptionChanged;
		}
		
		/// <summary>
		/// Notifications are global, so only those whose object is this panel's map refresh the
		/// panel; a null object is ignored.
		/// </summary>
		void OnDisplayOptionChanged(NSNotification n)
		{
			var sender = n.Object();
			// Casting to object forces a reference comparison, so only the identical map instance
			// passes.
			if ((object)sender == null || (object)sender != (object)this.GetMap())
				return;

			// Assigning Checked inside UpdateUI raises the handlers, but
			// ProcessDisplayOptionChanged writes nothing back because the values already match.
			UpdateUI();
		}

		/// <summary>
		/// With no map the boxes keep their previous states.
		/// </summary>
		private void UpdateUI()
		{
			if(IsMapNotNull())
			{
				// Hide getters pass inverse true because a true value means the item is not shown,
				// while a checked display box means shown.
				ProcessElement(checkBoxUseDocumentSettingCheckBoxes, checkBoxCheckboxes, 
									GetMap().HideAllCheckboxes(), true);
				ProcessElement(checkBoxUseDocumentSettingPriorities, checkBoxPriorities, 
									GetMap().HidePriorities(), true);
				ProcessElement(checkBoxUseDocumentSettingPercentageComplete, checkBoxPercentage, 
									GetMap().HidePercentComplete(), true);
				ProcessElement(checkBoxUseDocumentSettingTextIndicators, checkBoxTextIndicators, 
									GetMap().HideTextIndicators(), true);
				ProcessElement(checkBoxUseDocumentSettingScreenwriterTextIndicators, checkBoxScreenwriterIndicators, 
									GetMap().HideSWTextIndicators(), true);
				
				// Show and Displaying getters already mean shown, so inverse is false. For
				// example, ShowingLinks() returning True clears the inherit box and checks
				// checkBoxLinkLine.
				ProcessElement(checkBoxUseDocumentSettingLinkLines, checkBoxLinkLine, 
									GetMap().ShowingLinks(), false);
				ProcessElement(checkBoxUseDocumentSettingAttachedGraphics, checkBoxAttachedGraphic, 
									GetMap().ShowingAttachedGraphics(), false);
				ProcessElement(checkBoxUseDocumentSettingShadows, checkBoxShadow, 
									GetMap().ShowingShadows(), false);

				ProcessElement(checkBoxUseDocumentSettingOutlineNumbers, checkBoxOutlineNumber,
									GetMap().DisplayingOutlineNumbers(), false);
				ProcessElement(checkBoxUseDocumentSettingBoundaries, checkBoxBoundaries, 
									GetMap().DisplayingBoundaries(), false);
			}
		}

		/// <summary>
		/// Maps a tri-state option onto the pair of checkboxes. False or True clears the "use
		/// document setting" box and sets the display box; for Hide* options (inverse true), True
		/// means hidden, so the display box is unchecked. Inherit and any unknown value tick the
		/// inherit box and show the inherited value in the display box.
		/// </summary>
		private void ProcessElement(CheckBox useDocumentSetting, CheckBox displayOption, MineTro.Datas.NMDisplayOption option, bool inverse)
		{
			// Casts to the panel's DisplayOptions enum so the switch can test the three named
			// states.
			DisplayOptions state = (DisplayOptions)option;
			switch(state)
			{
				case DisplayOptions.False:
					useDocumentSetting.Checked = false;
					displayOption.Checked = inverse;
					break;

				case DisplayOptions.True:
					useDocumentSetting.Checked = false;
					displayOption.Checked = !inverse;
					break;

				case DisplayOptions.Inherit:
				default:
					useDocumentSetting.Checked = true;
					displayOption.Checked = option != inverse;
					break;
			}		
		}

		/// <summary>
		/// currentValue is the map's getter result; reverse flips it to "shown" so it compares with
		/// the checkbox. Example: HideAllCheckboxes() true with the box checked makes currentValue
		/// false against Checked true, so the setter gets false, unhiding. The second argument 1
		/// stores the value on the map instead of inheriting.
		/// </summary>
		private void ProcessDisplayOptionChanged(CheckBox displayOption, bool currentValue, SetDisplayOptionDelegate target, bool reverse)
		{
			if (reverse) 
			{
				currentValue = !currentValue;
			}
			// Skipping when the map already matches stops programmatic Checked changes from
			// UpdateUI writing the same value back and raising another notification.
			if (IsMapNotNull() && currentValue != displayOption.Checked) 
			{
				// Example for a Show option: ShowingShadows() returns false while the box is now
				// checked, so false differs from true and ShowShadows(true, 1) is called.
				target.Invoke((reverse) ? currentValue : !currentValue, 1);
			}
		}
		
		#region display option checkbox Event Handlers
		private void checkBoxCollapseSign_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void checkBoxAttachedGraphic_CheckedChanged(object sender, EventArgs e)
		{
			// GetMap() is called twice: once to read the current value and once to bind the setter
			// delegate to that map.
			ProcessDisplayOptionChanged(checkBoxAttachedGraphic, GetMap().ShowingAttachedGraphics(), new SetDisplayOptionDelegate(GetMap().ShowAttachedGraphics), false);
		}

		private void checkBoxCheckboxes_CheckedChanged(object sender, EventArgs e)
		{
			// Hide setters are passed with reverse true, so the checked state, which means shown,
			// is turned into a hide flag.
			ProcessDisplayOptionChanged(checkBoxCheckboxes, GetMap().HideAllCheckboxes(), new SetDisplayOptionDelegate(GetMap().HideAllCheckboxes), true);
		}

		private void checkBoxPercentage_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxPercentage, GetMap().HidePercentComplete(), new SetDisplayOptionDelegate(GetMap().HidePercentComplete), true);
		}

		private void checkBoxPriorities_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxPriorities, GetMap().HidePriorities(), new SetDisplayOptionDelegate(GetMap().HidePriorities), true);
		}

		private void checkBoxTextIndicators_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxTextIndicators, GetMap().HideTextIndicators(), new SetDisplayOptionDelegate(GetMap().HideTextIndicators), true);
		}

		private void checkBoxScreenwriterIndicators_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxScreenwriterIndicators, GetMap().HideSWTextIndicators(), new SetDisplayOptionDelegate(GetMap().HideSWTextIndicators), true);
		}

		private void checkBoxShadow_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxShadow, GetMap().ShowingShadows(), new SetDisplayOptionDelegate(GetMap().ShowShadows), false);
		}

		private void checkBoxLinkLine_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxLinkLine, GetMap().ShowingLinks(), new SetDisplayOptionDelegate(GetMap().ShowLinks), false);
		}
		#endregion /* display option checkbox Event Handlers */

		#region right click 'use section settings' Event Handlers
		/// <summary>
		/// Setting the inherit box while the map holds its own value calls the setter with -1 to
		/// drop back to the document default; clearing it while inheriting calls it with 1 to make
		/// the value local. In any other combination the map already agrees, so nothing is written.
		/// </summary>
		private void ProcessUseDocumentSettingDisplayOptionCheckedChanged(CheckBox checkBox, DisplayOptions state, bool inverse, SetDisplayOptionDelegate target)
		{
			// The value argument passed on is the inverse flag itself; only the second argument
			// chooses between reverting to the document setting (-1) and keeping a local value
			// (1).
			if (IsMapNotNull()) 
			{
				if (checkBox.Checked && state != DisplayOptions.Inherit) 
				{
					target.Invoke(inverse, -1);
					return;
				}
				if (checkBox.Checked == false && state == DisplayOptions.Inherit) 
				{
					target.Invoke(inverse, 1);
				}
			}
		}

		/// <summary>
		/// Assigning Checked raises each box's own CheckedChanged handler, so every enabled option
		/// is written to the map one by one; the wait cursor covers that run. Disabled boxes are
		/// skipped.
		/// </summary>
		private void checkBoxUseDocumentSettingCheckUncheckAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Saved so that the cursor showing before the run comes back when it ends.
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				CheckBox[] checkBoxes = new CheckBox[]
				{
					checkBoxUseDocumentSettingAttachedGraphics,
					checkBoxUseDocumentSettingBoundaries,
					checkBoxUseDocumentSettingCheckBoxes,
					checkBoxUseDocumentSettingLinkLines,
					checkBoxUseDocumentSettingOutlineNumbers,
					checkBoxUseDocumentSettingPercentageComplete,
					checkBoxUseDocumentSettingPriorities,
					checkBoxUseDocumentSettingShadows,
					checkBoxUseDocumentSettingTextIndicators,
					checkBoxUseDocumentSettingScreenwriterTextIndicators
				};
				// The order of this array is the order in which the per-option handlers write to
				// the map.
				foreach(CheckBox checkBox in checkBoxes)
				{
					// Disabled boxes keep their own state, so afterwards the master box may not
					// match every box in the column.
					if (checkBox.Enabled)
						checkBox.Checked = checkBoxUseDocumentSettingCheckUncheckAll.Checked;
				}
			}
			finally
			{
				// Restored in finally so an exception from a map setter does not leave the wait
				// cursor showing.
				Cursor.Current = oldCursor;
			}
		}

		/// <summary>
		/// Like the inherit toggle above, each assignment goes through the per-option handler;
		/// boxes whose state already matches raise no event.
		/// </summary>
		private void checkBoxOptionCheckUncheckAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Saves and restores the cursor the same way as the inherit toggle above.
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				CheckBox[] checkBoxes = new CheckBox[]
				{
					checkBoxAttachedGraphic,
					checkBoxBoundaries,
					checkBoxCheckboxes,
					checkBoxLinkLine,
					checkBoxOutlineNumber,
					checkBoxPercentage,
					checkBoxPriorities,
					checkBoxScreenwriterIndicators,
					checkBoxShadow,
					checkBoxTextIndicators
				};
				foreach(CheckBox checkBox in checkBoxes)
				{
					// A handler runs only for boxes whose Checked actually changes, and it writes
					// to the map only when the map's value differs from the box.
					if (checkBox.Enabled)
						checkBox.Checked = checkBoxOptionCheckUncheckAll.Checked;
				}
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		#endregion
	}
}
