/*
 * Shows and edits one map's colouring settings: whether it follows the document, the colouring
 * mode, the rainbow angle and saturation, and the default fill and line colours. UpdateUI copies
 * the map's values into the controls with isUpdating set. Each control handler writes a change
 * back to the map only when that flag is clear and a map exists. At run time, once the handle
 * exists, the panel listens to four bridge notifications and reloads whenever one comes from its
 * own map; it removes the listeners when the handle is destroyed. Writes use the local commit mask
 * when the map keeps a value of its own, and the document mask when it takes the value from the
 * document.
 */
using System;
using System.Windows.Forms;
using MineTro.GUI;
using GNUstep.AppKit;
using GNUstep.Foundation;
using GNUstep.CoreGraphics;
using GNUstep.CoreGraphics.NVMDocument;
using GNUstep.Foundation.NVMFoundation;
using OmniExtensions;

namespace SyvoRa.Panels
{
	public class MapColorSettingsPanel : BasePanel
	{
		private System.Windows.Forms.CheckBox checkBoxUseDocumentSettings;
		private System.Windows.Forms.RadioButton radioButtonSpecifiedColors;
		private System.Windows.Forms.RadioButton radioButtonRainbowColors;
		private MineTro.GUI.TrackText trackTextRainbowSaturation;
		private MineTro.GUI.RainbowSlider rainbowSlider;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private ZendeRel.Controls.ColorWell colorWellLineColor;
		private ZendeRel.Controls.ColorWell colorWellFillColor;
		private System.Windows.Forms.CheckBox checkBoxDefaultColorsUseDocumentSettings;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Set only while UpdateUI runs, and cleared in its finally block. Loading a value into a
		/// control raises that control's change handler, and this flag stops the handler from
		/// committing the value back to the map.
		/// </summary>
		bool isUpdating;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MapColorSettingsPanel(IUIContext context) : base(context)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapColorSettingsPanel));
			this.checkBoxUseDocumentSettings = new System.Windows.Forms.CheckBox();
			this.radioButtonSpecifiedColors = new System.Windows.Forms.RadioButton();
			this.radioButtonRainbowColors = new System.Windows.Forms.RadioButton();
			this.trackTextRainbowSaturation = new MineTro.GUI.TrackText();
			this.rainbowSlider = new MineTro.GUI.RainbowSlider();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.colorWellLineColor = new ZendeRel.Controls.ColorWell();
			this.colorWellFillColor = new ZendeRel.Controls.ColorWell();
			this.checkBoxDefaultColorsUseDocumentSettings = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxUseDocumentSettings
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettings, "checkBoxUseDocumentSettings");
			this.checkBoxUseDocumentSettings.Name = "checkBoxUseDocumentSettings";
			this.checkBoxUseDocumentSettings.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettings.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettings_CheckedChanged);
			// 
			// radioButtonSpecifiedColors
			// 
			resources.ApplyResources(this.radioButtonSpecifiedColors, "radioButtonSpecifiedColors");
			this.radioButtonSpecifiedColors.Name = "radioButtonSpecifiedColors";
			this.radioButtonSpecifiedColors.TabStop = true;
			this.radioButtonSpecifiedColors.UseVisualStyleBackColor = true;
			this.radioButtonSpecifiedColors.CheckedChanged += new System.EventHandler(this.radioButtonSpecifiedColors_CheckedChanged);
			// 
			// radioButtonRainbowColors
			// 
			resources.ApplyResources(this.radioButtonRainbowColors, "radioButtonRainbowColors");
			this.radioButtonRainbowColors.Name = "radioButtonRainbowColors";
			this.radioButtonRainbowColors.TabStop = true;
			this.radioButtonRainbowColors.UseVisualStyleBackColor = true;
			this.radioButtonRainbowColors.CheckedChanged += new System.EventHandler(this.radioButtonSpecifiedColors_CheckedChanged);
			// 
			// trackTextRainbowSaturation
			// 
			resources.ApplyResources(this.trackTextRainbowSaturation, "trackTextRainbowSaturation");
			this.trackTextRainbowSaturation.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.trackTextRainbowSaturation.MaxMarkers = 8;
			this.trackTextRainbowSaturation.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.trackTextRainbowSaturation.Name = "trackTextRainbowSaturation";
			this.trackTextRainbowSaturation.Precision = 0;
			this.trackTextRainbowSaturation.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.trackTextRainbowSaturation.ValueChanged += new System.EventHandler(this.trackTextRainbowSaturation_ValueChanged);
			// 
			// rainbowSlider
			// 
			this.rainbowSlider.Angle = 0;
			this.rainbowSlider.DegreeAngle = 0;
			resources.ApplyResources(this.rainbowSlider, "rainbowSlider");
			this.rainbowSlider.Name = "rainbowSlider";
			this.rainbowSlider.AngleChanged += new System.EventHandler(this.rainbowSlider_AngleChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.colorWellLineColor);
			this.groupBox1.Controls.Add(this.colorWellFillColor);
			this.groupBox1.Controls.Add(this.checkBoxDefaultColorsUseDocumentSettings);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// colorWellLineColor
			// 
			resources.ApplyResources(this.colorWellLineColor, "colorWellLineColor");
			this.colorWellLineColor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellLineColor.Name = "colorWellLineColor";
			this.colorWellLineColor.WellColor = System.Drawing.Color.White;
			this.colorWellLineColor.WellColorChanged += new System.EventHandler(this.colorWellLineColor_WellColorChanged);
			// 
			// colorWellFillColor
			// 
			resources.ApplyResources(this.colorWellFillColor, "colorWellFillColor");
			this.colorWellFillColor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellFillColor.Name = "colorWellFillColor";
			this.colorWellFillColor.WellColor = System.Drawing.Color.White;
			this.colorWellFillColor.WellColorChanged += new System.EventHandler(this.colorWellFillColor_WellColorChanged);
			// 
			// checkBoxDefaultColorsUseDocumentSettings
			// 
			resources.ApplyResources(this.checkBoxDefaultColorsUseDocumentSettings, "checkBoxDefaultColorsUseDocumentSettings");
			this.checkBoxDefaultColorsUseDocumentSettings.Name = "checkBoxDefaultColorsUseDocumentSettings";
			this.checkBoxDefaultColorsUseDocumentSettings.UseVisualStyleBackColor = true;
			this.checkBoxDefaultColorsUseDocumentSettings.CheckedChanged += new System.EventHandler(this.checkBoxDefaultColorsUseDocumentSettings_CheckedChanged);
			// 
			// MapColorSettingsPanel
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.trackTextRainbowSaturation);
			this.Controls.Add(this.radioButtonRainbowColors);
			this.Controls.Add(this.radioButtonSpecifiedColors);
			this.Controls.Add(this.checkBoxUseDocumentSettings);
			this.Controls.Add(this.rainbowSlider);
			this.Name = "MapColorSettingsPanel";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnHandleCreated(EventArgs e)
		{
			// Events are hooked only at run time and only once a handle exists; the same rule in
			// OnHandleDestroyed keeps hooks and unhooks in pairs.
			base.OnHandleCreated(e);
			if (!DesignMode)
			{
				HookUpEvents();
				UpdateUI();
			}
		}

		/// <summary>
		/// Removes the four notification listeners added in OnHandleCreated, so a destroyed panel
		/// no longer reloads on map changes.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed (e);
			if (!DesignMode)
			{
				UnHookEvents();
			}
		}

		/// <summary>
		/// All four notifications share one handler, which reloads the whole panel rather than only
		/// the control that changed.
		/// </summary>
		private void HookUpEvents()
		{
			ObjectiveCBridge.Observers["RainbowAngleChangedNotification"] += OnSomethingChanged;
			ObjectiveCBridge.Observers["GraphicColoringModeChangedNotification"] += OnSomethingChanged;
			ObjectiveCBridge.Observers["DefaultFillColorChangedNotification"] += OnSomethingChanged;
			ObjectiveCBridge.Observers["DefaultLineColorChangedNotification"] += OnSomethingChanged;
		}

		private void UnHookEvents()
		{
			ObjectiveCBridge.Observers["RainbowAngleChangedNotification"] -= OnSomethingChanged;
			ObjectiveCBridge.Observers["GraphicColoringModeChangedNotification"] -= OnSomethingChanged;
			ObjectiveCBridge.Observers["DefaultFillColorChangedNotification"] -= OnSomethingChanged;
			ObjectiveCBridge.Observers["DefaultLineColorChangedNotification"] -= OnSomethingChanged;
		}
		
		void OnSomethingChanged( NSNotification n )
		{
		    id o = n.Object();
			// Notifications for other maps, or with no sender, are ignored.
			if (o == null || o != GetMap())
				return;
			UpdateUI();
		}

		/// <summary>
		/// The use-document checkbox reflects the map's own coloring mode, but the radio buttons,
		/// angle and saturation show the derived values. A map that follows the document therefore
		/// still displays the document's effective settings.
		/// </summary>
		private void UpdateUI()
		{
			isUpdating = true;
			
			try 
			{
				if (IsMapNotNull())
				{
					bool useDocument = GetMap().GraphicColoringMode() ==
						(int)DGCM.dgGCMUsingDefaults;

					// Setting Checked raises the checkbox handler, which enables or disables the
					// rainbow and mode controls; isUpdating keeps that handler from writing to the
					// map.
					checkBoxUseDocumentSettings.Checked = useDocument;
					
					float angle = GetMap().DerivedRainbowAngle();
					// Values are assigned only when they differ, so controls do not raise change
					// events needlessly.
					if (rainbowSlider.Angle != angle)
						rainbowSlider.Angle = angle;
					// The map holds saturation from 0 to 1 and the control shows 0 to 100; 0.35
					// shows as 35.
					decimal satVal = (decimal)GetMap().DerivedRainbowSaturation() * 100;
					if (trackTextRainbowSaturation.Value != satVal)
						trackTextRainbowSaturation.Value = satVal;
					
					// The use-defaults and reserved modes leave both radio buttons as they were.
					switch ( (DGCM) GetMap().DerivedGraphicColoringMode() )	
					{
						// Checking one radio button clears the other, because both sit directly in
						// this panel.
						case DGCM.dgGCMUsingRainbow:
							radioButtonRainbowColors.Checked = true;
							break;
						case DGCM.dgGCMUsingDefaults:
							break;
						case DGCM.dgGCMUsingSpecifiedColors:
							radioButtonSpecifiedColors.Checked = true;
							break;
						case DGCM.dgGCMReserved:
							break;
					}

					// A map with no fill colour of its own follows the document, so the wells show
					// the document's colours.
					if (GetMap().DefaultGraphicColor() == null )
					{
						// This raises the default-colors handler, which disables both colour
						// wells; the write-back part is skipped while updating.
						checkBoxDefaultColorsUseDocumentSettings.Checked = true;
						colorWellFillColor.WellColor =
							(System.Drawing.Color)GetMapsDoc().DefaultGraphicColor();
						colorWellLineColor.WellColor =
							(System.Drawing.Color)GetMapsDoc().DefaultStrokeColor();
					}
					else
					{
						checkBoxDefaultColorsUseDocumentSettings.Checked = false;
						colorWellFillColor.WellColor = (System.Drawing.Color)GetMap().DefaultGraphicColor();
						colorWellLineColor.WellColor = (System.Drawing.Color)GetMap().DefaultStrokeColor();
					}
				}
			} 
			finally
			{
				isUpdating = false;
			}
		}

		/// <summary>
		/// The slider angle is committed under the local mask, so a change made here belongs to the
		/// map rather than the document.
		/// </summary>
		private void rainbowSlider_AngleChanged(object sender, EventArgs e)
		{
			if (IsMapNotNull() && !isUpdating)
				GetMap().PublicSetRainbowAngleForceLocalCommitting((float)rainbowSlider.Angle,
					(int)DgCommitMask.dgCMLocalMask, true);
		}

		/// <summary>
		/// Converts the 0 to 100 control value back to the map's 0 to 1 range: 35 becomes 0.35.
		/// </summary>
		private void trackTextRainbowSaturation_ValueChanged(object sender, EventArgs e)
		{
			if (IsMapNotNull() && !isUpdating)
				GetMap().PublicSetRainbowSaturationForceLocalCommitting(
					(float)trackTextRainbowSaturation.Value / 100f,
					(int)DgCommitMask.dgCMLocalMask, true);
		}

		/// <summary>
		/// Enabling and disabling happens before the guard, so the controls also follow the
		/// checkbox when UpdateUI sets it.
		/// </summary>
		private void checkBoxUseDocumentSettings_CheckedChanged(object sender, EventArgs e)
		{
			// Following the document disables all rainbow and mode controls, even while reloading.
			radioButtonSpecifiedColors.Enabled = radioButtonRainbowColors.Enabled =
				rainbowSlider.Enabled = trackTextRainbowSaturation.Enabled =
				!checkBoxUseDocumentSettings.Checked;

			if (IsMapNotNull() && !isUpdating)
			{
				if (checkBoxUseDocumentSettings.Checked)
				{
					// Following the document copies its mode, saturation and angle under the
					// document mask.
					GetMap().PublicSetGraphicColoringModeForceLocal(GetMapsDoc().GraphicColoringMode(),
						(int) DgCommitMask.dgCMDocumentMask);
					GetMap().PublicSetRainbowSaturationForceLocalCommitting(
						GetMapsDoc().RainbowSaturation(), (int) DgCommitMask.dgCMDocumentMask, true);
					GetMap().PublicSetRainbowAngleForceLocalCommitting(
						GetMapsDoc().RainbowAngle(), (int) DgCommitMask.dgCMDocumentMask, true);
				}
				else
				{
					// On leaving the document settings, the map starts from the document's mode,
					// now committed under the local mask.
					DGCM cm = (DGCM) GetMapsDoc().GraphicColoringMode();
					// The map cannot keep the use-defaults mode once it stops following the
					// document, so rainbow is used in that case.
					if ( cm == DGCM.dgGCMUsingDefaults )
						cm = DGCM.dgGCMUsingRainbow;
					GetMap().PublicSetGraphicColoringModeForceLocal((int) cm,
						(int) DgCommitMask.dgCMLocalMask);
				}
			}
		}

		/// <summary>
		/// The same handler is registered for both radio buttons, so a single switch between them
		/// can run it once for each.
		/// </summary>
		private void radioButtonSpecifiedColors_CheckedChanged(object sender, EventArgs e)
		{
			if (IsMapNotNull() && !isUpdating)
			{
				// Both radio buttons share this handler, so the mode is read from the rainbow
				// button rather than from the sender.
				if (radioButtonRainbowColors.Checked)
				{
					GetMap().PublicSetGraphicColoringModeForceLocal(
						(int) DGCM.dgGCMUsingRainbow,
						(int) DgCommitMask.dgCMLocalMask);
				}
				else
				{
					GetMap().PublicSetGraphicColoringModeForceLocal(
						(int) DGCM.dgGCMUsingSpecifiedColors,
						(int) DgCommitMask.dgCMLocalMask);
				}			
			}
		}

		/// <summary>
		/// The wells are enabled only while the map keeps its own colours; this also runs during
		/// reloads.
		/// </summary>
		private void checkBoxDefaultColorsUseDocumentSettings_CheckedChanged(object sender, EventArgs e)
		{
			colorWellLineColor.Enabled =
				colorWellFillColor.Enabled = !checkBoxDefaultColorsUseDocumentSettings.Checked;

			if (IsMapNotNull() && !isUpdating)
			{
				// Both branches copy the document's colours; only the mask differs, so the map
				// keeps its current colours either way.
				if (checkBoxDefaultColorsUseDocumentSettings.Checked)
				{
					GetMap().PublicSetDefaultGraphicColorForceLocal(
						GetMapsDoc().DefaultGraphicColor(),
						(int) DgCommitMask.dgCMDocumentMask);
					GetMap().PublicSetDefaultStrokeColorForceLocal(
						GetMapsDoc().DefaultStrokeColor(),
						(int) DgCommitMask.dgCMDocumentMask);
					// Reloading reflects whether the map now holds its own fill colour.
					UpdateUI();
				}
				else
				{
					GetMap().PublicSetDefaultGraphicColorForceLocal(
						GetMapsDoc().DefaultGraphicColor(),
						(int) DgCommitMask.dgCMLocalMask);
					GetMap().PublicSetDefaultStrokeColorForceLocal(
						GetMapsDoc().DefaultStrokeColor(),
						(int) DgCommitMask.dgCMLocalMask);
					UpdateUI();
				}
			}
		}

		/// <summary>
		/// The well's Color is converted to an NSColor by cast before it is committed as the map's
		/// local default fill.
		/// </summary>
		private void colorWellFillColor_WellColorChanged(object sender, EventArgs e)
		{
			if (IsMapNotNull() && !isUpdating)
			{
				// Each colour well commits only its own colour, under the local mask.
				NSColor color = (NSColor)colorWellFillColor.WellColor;
				
				GetMap().PublicSetDefaultGraphicColorForceLocal(
					color, (int) DgCommitMask.dgCMLocalMask);
			}
		}

		private void colorWellLineColor_WellColorChanged(object sender, EventArgs e)
		{
			if (IsMapNotNull() && !isUpdating)
			{
				// Only the line colour changes here; the fill colour the map holds stays as it is.
				NSColor color = (NSColor)colorWellLineColor.WellColor;
				GetMap().PublicSetDefaultStrokeColorForceLocal(
					color, (int) DgCommitMask.dgCMLocalMask);
			}
		}
	}
}
