using System.Windows.Forms;
using MineTro.GUI;
using ZendeRel.Controls;
using System;
using GNUstep.Foundation;

namespace SyvoRa.Panels
{
	partial class MapOutlineNumberingSetting
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MapOutlineNumberingSetting ) );
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxUseDocumentSettingOurlineNumbering = new System.Windows.Forms.CheckBox();
			this.buttonXBaseClockWiseFromHorizontal = new ButtonXBase();
			this.buttonXBaseDownBothSidesRightFirst = new ButtonXBase();
			this.buttonXBaseDownBothSidesLeftFirst = new ButtonXBase();
			this.buttonXBaseClockWiseFromTop = new ButtonXBase();
			this.checkBoxUseDocumentSettingOutlineToLevel = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownOutlineNumbersToLevel = new System.Windows.Forms.NumericUpDown();
			this.checkBoxChildOutlineNumbersTopDown = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.guiLine1 = new ZendeRel.Controls.GuiLine();
			this.guiLine2 = new ZendeRel.Controls.GuiLine();
			this.outlineFormatPanel1 = new SyvoRa.Panels.OutlineFormatPanel();
			this.checkBoxUseDocumentSettingOutlineFormat = new System.Windows.Forms.CheckBox();
			( ( System.ComponentModel.ISupportInitialize ) ( this.numericUpDownOutlineNumbersToLevel ) ).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// checkBoxUseDocumentSettingOurlineNumbering
			// 
			resources.ApplyResources( this.checkBoxUseDocumentSettingOurlineNumbering, "checkBoxUseDocumentSettingOurlineNumbering" );
			this.checkBoxUseDocumentSettingOurlineNumbering.Name = "checkBoxUseDocumentSettingOurlineNumbering";
			this.checkBoxUseDocumentSettingOurlineNumbering.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingOurlineNumbering.CheckedChanged += new System.EventHandler( this.checkBoxUseDocumentSettingOurlineNumbering_CheckedChanged );
			// 
			// buttonXBaseClockWiseFromHorizontal
			// 
			this.buttonXBaseClockWiseFromHorizontal.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseClockWiseFromHorizontal.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseClockWiseFromHorizontal.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseClockWiseFromHorizontal.DrawnCursorStyle = Cursors.Default;
			this.buttonXBaseClockWiseFromHorizontal.Image = UIImages.t1Clockwise3;
			resources.ApplyResources( this.buttonXBaseClockWiseFromHorizontal, "buttonXBaseClockWiseFromHorizontal" );
			this.buttonXBaseClockWiseFromHorizontal.Name = "buttonXBaseClockWiseFromHorizontal";
			this.buttonXBaseClockWiseFromHorizontal.ShowAddImage = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowCursorFullSize = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowCursorIndicator = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowDeleteCross = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowPopupIndicator = false;
			this.buttonXBaseClockWiseFromHorizontal.FilteredMouseUp += new System.EventHandler( this.buttonXBaseOrderingMode_Click );
			// 
			// buttonXBaseDownBothSidesRightFirst
			// 
			this.buttonXBaseDownBothSidesRightFirst.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseDownBothSidesRightFirst.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseDownBothSidesRightFirst.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseDownBothSidesRightFirst.DrawnCursorStyle = Cursors.Default;
			this.buttonXBaseDownBothSidesRightFirst.Image = UIImages.t1LeftFirst;
			resources.ApplyResources( this.buttonXBaseDownBothSidesRightFirst, "buttonXBaseDownBothSidesRightFirst" );
			this.buttonXBaseDownBothSidesRightFirst.Name = "buttonXBaseDownBothSidesRightFirst";
			this.buttonXBaseDownBothSidesRightFirst.ShowAddImage = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowCursorFullSize = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowCursorIndicator = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowDeleteCross = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowPopupIndicator = false;
			this.buttonXBaseDownBothSidesRightFirst.FilteredMouseUp += new System.EventHandler( this.buttonXBaseOrderingMode_Click );
			// 
			// buttonXBaseDownBothSidesLeftFirst
			// 
			this.buttonXBaseDownBothSidesLeftFirst.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseDownBothSidesLeftFirst.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseDownBothSidesLeftFirst.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseDownBothSidesLeftFirst.DrawnCursorStyle = Cursors.Default;
			this.buttonXBaseDownBothSidesLeftFirst.Image = UIImages.t1RightFirst;
			resources.ApplyResources( this.buttonXBaseDownBothSidesLeftFirst, "buttonXBaseDownBothSidesLeftFirst" );
			this.buttonXBaseDownBothSidesLeftFirst.Name = "buttonXBaseDownBothSidesLeftFirst";
			this.buttonXBaseDownBothSidesLeftFirst.ShowAddImage = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowCursorFullSize = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowCursorIndicator = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowDeleteCross = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowPopupIndicator = false;
			this.buttonXBaseDownBothSidesLeftFirst.FilteredMouseUp += new System.EventHandler( this.buttonXBaseOrderingMode_Click );
			// 
			// buttonXBaseClockWiseFromTop
			// 
			this.buttonXBaseClockWiseFromTop.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseClockWiseFromTop.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseClockWiseFromTop.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseClockWiseFromTop.DrawnCursorStyle = Cursors.Default;
			this.buttonXBaseClockWiseFromTop.Image = UIImages.t1Clockwise12;
			resources.ApplyResources( this.buttonXBaseClockWiseFromTop, "buttonXBaseClockWiseFromTop" );
			this.buttonXBaseClockWiseFromTop.Name = "buttonXBaseClockWiseFromTop";
			this.buttonXBaseClockWiseFromTop.ShowAddImage = false;
			this.buttonXBaseClockWiseFromTop.ShowCursorFullSize = false;
			this.buttonXBaseClockWiseFromTop.ShowCursorIndicator = false;
			this.buttonXBaseClockWiseFromTop.ShowDeleteCross = false;
			this.buttonXBaseClockWiseFromTop.ShowPopupIndicator = false;
			this.buttonXBaseClockWiseFromTop.FilteredMouseUp += new System.EventHandler( this.buttonXBaseOrderingMode_Click );
			// 
			// checkBoxUseDocumentSettingOutlineToLevel
			// 
			resources.ApplyResources( this.checkBoxUseDocumentSettingOutlineToLevel, "checkBoxUseDocumentSettingOutlineToLevel" );
			this.checkBoxUseDocumentSettingOutlineToLevel.Name = "checkBoxUseDocumentSettingOutlineToLevel";
			this.checkBoxUseDocumentSettingOutlineToLevel.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingOutlineToLevel.CheckedChanged += new System.EventHandler( this.checkBoxUseDocumentSettingOutlineToLevel_CheckedChanged );
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// numericUpDownOutlineNumbersToLevel
			// 
			resources.ApplyResources( this.numericUpDownOutlineNumbersToLevel, "numericUpDownOutlineNumbersToLevel" );
			this.numericUpDownOutlineNumbersToLevel.Maximum = new decimal( new int[] {
            59,
            0,
            0,
            0} );
			this.numericUpDownOutlineNumbersToLevel.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            -2147483648} );
			this.numericUpDownOutlineNumbersToLevel.Name = "numericUpDownOutlineNumbersToLevel";
			this.numericUpDownOutlineNumbersToLevel.ValueChanged += new System.EventHandler( this.numericUpDownOutlineNumbersToLevel_ValueChanged );
			// 
			// checkBoxChildOutlineNumbersTopDown
			// 
			resources.ApplyResources( this.checkBoxChildOutlineNumbersTopDown, "checkBoxChildOutlineNumbersTopDown" );
			this.checkBoxChildOutlineNumbersTopDown.Name = "checkBoxChildOutlineNumbersTopDown";
			this.checkBoxChildOutlineNumbersTopDown.UseVisualStyleBackColor = true;
			this.checkBoxChildOutlineNumbersTopDown.CheckedChanged += new System.EventHandler( this.checkBoxChildOutlineNumbersTopDown_CheckedChanged );
			// 
			// label3
			// 
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			// 
			// guiLine1
			// 
			this.guiLine1.BackColor = System.Drawing.Color.DarkGray;
			resources.ApplyResources( this.guiLine1, "guiLine1" );
			this.guiLine1.Name = "guiLine1";
			// 
			// guiLine2
			// 
			this.guiLine2.BackColor = System.Drawing.Color.DarkGray;
			resources.ApplyResources( this.guiLine2, "guiLine2" );
			this.guiLine2.Name = "guiLine2";
			// 
			// outlineFormatPanel1
			// 
			this.outlineFormatPanel1.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
			this.outlineFormatPanel1.BackgroundStyle.BorderBottomWidth = 1;
			this.outlineFormatPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 127 ) ) ) ), ( ( int ) ( ( ( byte ) ( 157 ) ) ) ), ( ( int ) ( ( ( byte ) ( 185 ) ) ) ) );
			this.outlineFormatPanel1.BackgroundStyle.BorderLeftWidth = 1;
			this.outlineFormatPanel1.BackgroundStyle.BorderRightWidth = 1;
			this.outlineFormatPanel1.BackgroundStyle.BorderTopWidth = 1;
			this.outlineFormatPanel1.BackgroundStyle.PaddingBottom = 1;
			this.outlineFormatPanel1.BackgroundStyle.PaddingLeft = 1;
			this.outlineFormatPanel1.BackgroundStyle.PaddingRight = 1;
			this.outlineFormatPanel1.BackgroundStyle.PaddingTop = 1;
			this.outlineFormatPanel1.LicenseKey = "00000000-0000-0000-0000-000000000000";
			resources.ApplyResources( this.outlineFormatPanel1, "outlineFormatPanel1" );
			this.outlineFormatPanel1.Name = "outlineFormatPanel1";
			this.outlineFormatPanel1.OutlineFormat = null;
			this.outlineFormatPanel1.OutlineFormatChanged += new System.EventHandler( this.outlineFormatPanel1_OutlineFormatChanged );
			// 
			// checkBoxUseDocumentSettingOutlineFormat
			// 
			resources.ApplyResources( this.checkBoxUseDocumentSettingOutlineFormat, "checkBoxUseDocumentSettingOutlineFormat" );
			this.checkBoxUseDocumentSettingOutlineFormat.Name = "checkBoxUseDocumentSettingOutlineFormat";
			this.checkBoxUseDocumentSettingOutlineFormat.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingOutlineFormat.CheckedChanged += new System.EventHandler( this.checkBoxUseDocumentSettingOutlineFormat_CheckedChanged );
			// 
			// MapOutlineNumberingSetting
			// 
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.checkBoxUseDocumentSettingOutlineFormat );
			this.Controls.Add( this.outlineFormatPanel1 );
			this.Controls.Add( this.guiLine2 );
			this.Controls.Add( this.guiLine1 );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.checkBoxChildOutlineNumbersTopDown );
			this.Controls.Add( this.numericUpDownOutlineNumbersToLevel );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.checkBoxUseDocumentSettingOutlineToLevel );
			this.Controls.Add( this.buttonXBaseDownBothSidesLeftFirst );
			this.Controls.Add( this.buttonXBaseDownBothSidesRightFirst );
			this.Controls.Add( this.buttonXBaseClockWiseFromHorizontal );
			this.Controls.Add( this.buttonXBaseClockWiseFromTop );
			this.Controls.Add( this.checkBoxUseDocumentSettingOurlineNumbering );
			this.Controls.Add( this.label1 );
			this.Name = "MapOutlineNumberingSetting";
			( ( System.ComponentModel.ISupportInitialize ) ( this.numericUpDownOutlineNumbersToLevel ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		private Label label1;
		private CheckBox checkBoxUseDocumentSettingOurlineNumbering;
		private ButtonXBase buttonXBaseClockWiseFromTop;
		private ButtonXBase buttonXBaseClockWiseFromHorizontal;
		private ButtonXBase buttonXBaseDownBothSidesRightFirst;
		private ButtonXBase buttonXBaseDownBothSidesLeftFirst;
		private CheckBox checkBoxUseDocumentSettingOutlineToLevel;
		private Label label2;
		private NumericUpDown numericUpDownOutlineNumbersToLevel;
		private CheckBox checkBoxChildOutlineNumbersTopDown;
		private Label label3;
		private GuiLine guiLine1;
		private GuiLine guiLine2;
		private OutlineFormatPanel outlineFormatPanel1;
		private CheckBox checkBoxUseDocumentSettingOutlineFormat;
	}
}
