/*
 * Binds document-wide coloring settings between the controls and the maps document returned by
 * GetMapsDoc: rainbow angle, rainbow saturation, coloring mode, and default fill and line colors.
 * A user edit in a control calls one of the document's PublicSet methods. Notifications with the
 * four observed names that come from that same document make the panel re-read every value in
 * UpdateUI. The isUpdating flag is set only during UpdateUI, and it stops the change handlers from
 * writing those re-read values back to the document.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using GNUstep.AppKit;
using GNUstep.Foundation;

using MineTro.Datas;
using MineTro.GUI;

#endregion

namespace SyvoRa.Panels
{
	public partial class DocumentColorSettingsPanel : BasePanel
	{
		#region Constructors

		public DocumentColorSettingsPanel(IUIContext context) : base(context)
		{
			InitializeComponent();			
		}

		#endregion

		#region Event-Handling

		/// <summary>
		/// Observers are added only once a window handle exists and outside the designer, and then
		/// the current values are loaded. OnHandleDestroyed removes the same four observers, so a
		/// recreated handle subscribes again without doubling any handler.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!this.DesignMode)
			{
				HookUpEvents();
				UpdateUI();
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if (!this.DesignMode)
			{
				UnHookEvents();
			}
		}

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

		/// <summary>
		/// Each of the four notifications lands here; those without an object, or posted by any
		/// object other than this panel's document, are ignored.
		/// </summary>
		private void OnSomethingChanged(NSNotification n)
		{
			id changedObj = n.Object();

			if (changedObj == null)
				return;

			if (changedObj != GetMapsDoc())
				return;

			UpdateUI();
		}

		#endregion

		/// <summary>
		/// True only while UpdateUI runs; every change handler checks it so that values pushed into
		/// controls from the document are not sent back as user edits.
		/// </summary>
		private bool isUpdating = false;

		private void UpdateUI()
		{
			isUpdating = true;
			// The finally block clears the flag even if a document call throws; otherwise every
			// change handler would stay silenced.
			try
			{
				if (IsMapDocNotNull())
				{
					// Update the UI (to reflect the current dirty state)
					float angle = GetMapsDoc().RainbowAngle();
					if (rainbowSlider.Angle != angle)
						rainbowSlider.Angle = angle;

					// Saturation is stored as a fraction and shown as a percent, for example 0.35
					// becomes 35, inside the 0 to 100 range set on the track control.
					// trackTextRainbowSaturation_ValueChanged divides by 100 to turn 35 back into
					// 0.35.
					decimal val = ((decimal)((float)GetMapsDoc().RainbowSaturation())) * new decimal(100);
					if (trackTextRainbowSaturation.Value != val)
						trackTextRainbowSaturation.Value = val;

					// A mode other than these two leaves both radio buttons as they were.
					DGCM mode = (DGCM)GetMapsDoc().GraphicColoringMode();
					switch (mode)
					{
						case DGCM.kRainbowColors:
							radioButtonRainbowColors.Checked = true;
							break;
						case DGCM.kSpecifiedColors:
							radioButtonSpecifiedColors.Checked = true;
							break;
					}

					colorWellFillColor.WellColor = (Color)GetMapsDoc().DefaultGraphicColor();
					colorWellLineColor.WellColor = (Color)GetMapsDoc().DefaultStrokeColor();
				}
			}
			finally
			{
				isUpdating = false;
			}
		}

		#region UI Event-Handling

		private void rainbowSlider_AngleChanged(object sender, EventArgs e)
		{
			if (IsMapDocNotNull() && !isUpdating)
				GetMapsDoc().PublicSetRainbowAngle((float)rainbowSlider.Angle);
		}

		private void trackTextRainbowSaturation_ValueChanged(object sender, EventArgs e)
		{
			if (IsMapDocNotNull() && !isUpdating)
				GetMapsDoc().PublicSetRainbowSaturation(((float)trackTextRainbowSaturation.Value) / 100f);
		}

		/// <summary>
		/// The designer wires both radio buttons to this handler, so one switch raises it once per
		/// button. Each call reads only radioButtonRainbowColors, so both calls set the same mode.
		/// </summary>
		private void radioButtonSpecifiedColors_CheckedChanged(object sender, EventArgs e)
		{
			if (IsMapDocNotNull() && !isUpdating)
			{
				if (radioButtonRainbowColors.Checked)
				{
					GetMapsDoc().PublicSetGraphicColoringMode((int)DGCM.kRainbowColors);
				}
				else
				{
					GetMapsDoc().PublicSetGraphicColoringMode((int)DGCM.kSpecifiedColors);
				}
			}
		}

		/// <summary> User updated the fill color of the default graphic colors  </summary>
		private void colorWellFillColor_WellColorChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull())
			{
				GetMapsDoc().PublicSetDefaultGraphicColor((NSColor)colorWellFillColor.WellColor);
			}
		}

		/// <summary> User updated the line color of the default graphic colors  </summary>
		private void colorWellLineColor_WellColorChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull())
			{
				GetMapsDoc().PublicSetDefaultStrokeColor((NSColor)colorWellLineColor.WellColor);
			}
		}
		#endregion
	}
}
