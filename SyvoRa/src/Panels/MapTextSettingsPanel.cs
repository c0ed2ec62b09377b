using System;
using System.Windows.Forms;
using System.ComponentModel;
using GNUstep;
using GNUstep.AppKit;
using GNUstep.RichPad;
using GNUstep.Foundation;
using MineTro.GUI;
using ZendeRel;
using MineTro.Strings;

namespace SyvoRa.Panels
{
	/// <summary>
	/// Summary description for MapTextSettingsPanel.
	/// </summary>
	public class MapTextSettingsPanel : BasePanel
	{
		#region Control Support
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private CheckBox checkBoxUseDocumentSettingMaximumWidth;
		private TrackText trackTextMaximumTextWidth;
		private Label label1;
		private CheckBox checkBoxConstrainTextMaximumWidth;
		private ZendeRel.Controls.GuiLine guiLine1;
		private CheckBox checkBoxUseDocumentSettingSpellCheck;
		private CheckBox checkBoxSpellCheckAsYouType;
		
		#endregion
		#region Class Support
		private bool _updating = false;
		
		#endregion
		#region Class Derived
		/// <summary>
		///  release any resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		///  initialize all controls
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapTextSettingsPanel));
			this.checkBoxUseDocumentSettingMaximumWidth = new System.Windows.Forms.CheckBox();
			this.trackTextMaximumTextWidth = new MineTro.GUI.TrackText();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxConstrainTextMaximumWidth = new System.Windows.Forms.CheckBox();
			this.guiLine1 = new ZendeRel.Controls.GuiLine();
			this.checkBoxUseDocumentSettingSpellCheck = new System.Windows.Forms.CheckBox();
			this.checkBoxSpellCheckAsYouType = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxUseDocumentSettingMaximumWidth
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingMaximumWidth, "checkBoxUseDocumentSettingMaximumWidth");
			this.checkBoxUseDocumentSettingMaximumWidth.Name = "checkBoxUseDocumentSettingMaximumWidth";
			this.checkBoxUseDocumentSettingMaximumWidth.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingMaximumWidth.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingMaximumWidth_CheckedChanged);
			// 
			// trackTextMaximumTextWidth
			// 
			resources.ApplyResources(this.trackTextMaximumTextWidth, "trackTextMaximumTextWidth");
			this.trackTextMaximumTextWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.trackTextMaximumTextWidth.MaxMarkers = 5;
			this.trackTextMaximumTextWidth.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.trackTextMaximumTextWidth.Name = "trackTextMaximumTextWidth";
			this.trackTextMaximumTextWidth.Precision = 0;
			this.trackTextMaximumTextWidth.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.trackTextMaximumTextWidth.ValueChanged += new System.EventHandler(this.trackTextMaximumTextWidth_ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// checkBoxConstrainTextMaximumWidth
			// 
			resources.ApplyResources(this.checkBoxConstrainTextMaximumWidth, "checkBoxConstrainTextMaximumWidth");
			this.checkBoxConstrainTextMaximumWidth.Name = "checkBoxConstrainTextMaximumWidth";
			this.checkBoxConstrainTextMaximumWidth.UseVisualStyleBackColor = true;
			this.checkBoxConstrainTextMaximumWidth.CheckedChanged += new System.EventHandler(this.checkBoxConstrainTextMaximumWidth_CheckedChanged);
			this.checkBoxConstrainTextMaximumWidth.EnabledChanged += new System.EventHandler(this.checkBoxConstrainTextMaximumWidth_EnabledChanged);
			// 
			// guiLine1
			// 
			this.guiLine1.BackColor = System.Drawing.Color.DarkGray;
			resources.ApplyResources(this.guiLine1, "guiLine1");
			this.guiLine1.Name = "guiLine1";
			// 
			// checkBoxUseDocumentSettingSpellCheck
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettingSpellCheck, "checkBoxUseDocumentSettingSpellCheck");
			this.checkBoxUseDocumentSettingSpellCheck.Name = "checkBoxUseDocumentSettingSpellCheck";
			this.checkBoxUseDocumentSettingSpellCheck.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettingSpellCheck.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettingSpellCheck_CheckedChanged);
			// 
			// checkBoxSpellCheckAsYouType
			// 
			resources.ApplyResources(this.checkBoxSpellCheckAsYouType, "checkBoxSpellCheckAsYouType");
			this.checkBoxSpellCheckAsYouType.Name = "checkBoxSpellCheckAsYouType";
			this.checkBoxSpellCheckAsYouType.UseVisualStyleBackColor = true;
			this.checkBoxSpellCheckAsYouType.CheckedChanged += new System.EventHandler(this.checkBoxSpellCheckAsYouType_CheckedChanged);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.checkBoxSpellCheckAsYouType);
			this.Controls.Add(this.checkBoxUseDocumentSettingSpellCheck);
			this.Controls.Add(this.guiLine1);
			this.Controls.Add(this.checkBoxConstrainTextMaximumWidth);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.trackTextMaximumTextWidth);
			this.Controls.Add(this.checkBoxUseDocumentSettingMaximumWidth);
			this.Name = "MapTextSettingsPanel";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		///  intialize our text settings panel with context
		/// </summary>
		/// <param name="context"></param>
		public MapTextSettingsPanel (IUIContext context) : base (context)
		{
			#region UI Initialization
			InitializeComponent();
			#endregion
		}

		/// <summary>
		///  update UI handle is ready
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// Hooking before UpdateUI is safe because UpdateUI itself unhooks and rehooks around
			// its writes.
			HookUpConstrainTextChangedEvent();
			UpdateUI();
			base.OnHandleCreated(e);
		}
		
		/// <summary>
		///  remove all event handles setup on the map
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Unhooking pairs with the hook in OnHandleCreated; without it the shared observer
			// list would keep calling a destroyed panel.
			base.OnHandleDestroyed(e);
			UnHookConstrainTextChangedEvent();
		}
				
		/// <summary>
		///  register for notices we want to handle
		/// </summary>
		private void HookUpConstrainTextChangedEvent()
		{
			// The panel listens only while it has a window handle, so it is never notified while
			// it is not shown.
			ObjectiveCBridge.Observers["ConstrainTextMaxWidthChangedNotification"] += ConstrainTextMaxWidthChanged;
		}

		/// <summary>
		///  remove for notices we want to handle
		/// </summary>
		private void UnHookConstrainTextChangedEvent()
		{
			ObjectiveCBridge.Observers["ConstrainTextMaxWidthChangedNotification"] -= ConstrainTextMaxWidthChanged;
		}
		
		#region Selection Changes
		/// <summary>
		///  update UI this comes from the model
		/// </summary>
		/// <param name="ns"></param>
		private void ConstrainTextMaxWidthChanged(NSNotification ns)
		{
			// A notification with no object applies to every map; one aimed at a different map is
			// ignored so this panel refreshes only for its own map.
			id anObject = ns.Object ();
			if ( anObject != null  && anObject != GetMap())
				return;
			
			UpdateUI();
		}
		#endregion
		#endregion
		#region UI Events


		/// <summary>
		///  turn on/off max text width in the map
		/// </summary>
		private void checkBoxConstrainTextMaximumWidth_CheckedChanged(object sender, EventArgs e)
		{
			// The slider follows the checkbox even while _updating, so the enabled state stays
			// right when UpdateUI sets values; like the checkbox, it is off while the document
			// setting is used.
			trackTextMaximumTextWidth.Enabled = checkBoxConstrainTextMaximumWidth.Enabled && checkBoxConstrainTextMaximumWidth.Checked;

			if (!_updating)
			{
				if ( checkBoxConstrainTextMaximumWidth.Checked )
				{
					// The fourth-to-last argument 1 marks the value as the map's own, overriding
					// the document; -1 elsewhere marks it as inherited.
					if (IsMapNotNull()) GetMap().PublicSetTextMaxWidthTurnedOnForceLocalCommitting( GetMap().DerivedTextMaxWidth(), true, 1, true);
				}
				else
				{
					if (IsMapNotNull()) GetMap().PublicSetTextMaxWidthTurnedOnForceLocalCommitting( GetMap().DerivedTextMaxWidth(), false, 1, true);
				}
			}
		}

		/// <summary>
		///  set the max width of text boxes
		/// </summary>
		private void trackTextMaximumTextWidth_ValueChanged(object sender, EventArgs e)
		{
			if ( !_updating && IsMapNotNull())
			{
				// Moving the slider always turns the limit on along with the new width, marked as
				// the map's own setting.
				GetMap().PublicSetTextMaxWidthTurnedOnForceLocalCommitting( (float)trackTextMaximumTextWidth.Value, true, 1, true);
			}
		}

		/// <summary>
		///  inherit/override the document setting for max text width
		/// </summary>
		private void checkBoxUseDocumentSettingMaximumWidth_CheckedChanged(object sender, EventArgs e)
		{
		
			// When the document setting is inherited, the constrain checkbox is disabled, and its
			// EnabledChanged handler then disables the slider too.
			checkBoxConstrainTextMaximumWidth.Enabled = ! checkBoxUseDocumentSettingMaximumWidth.Checked;

			if (!_updating)
			{
				if (IsMapNotNull())
				{
					bool inheritDocumentSetting = checkBoxUseDocumentSettingMaximumWidth.Checked;
					if (inheritDocumentSetting)
					{
						// Inheriting copies the document's current width and on/off state into the
						// map, passing -1 so the map records it as inherited.
						GetMap().PublicSetTextMaxWidthTurnedOnForceLocalCommitting( GetMapsDoc().TextMaxWidth(), GetMapsDoc().TextMaxWidthSet(), -1, true);
					}
					else
					{
						// Overriding keeps the map's stored width but takes the on/off state from
						// the derived value, so the visible setting does not change at the moment
						// of switching.
						GetMap().PublicSetTextMaxWidthTurnedOnForceLocalCommitting( GetMap().TextMaxWidth(), GetMap().DerivedTextMaxWidthSet() ? true: false, 1, true);
					}
				}
			}
		}

		/// <summary>
		///  link text width slider with check box
		/// </summary>
		private void checkBoxConstrainTextMaximumWidth_EnabledChanged(object sender, EventArgs e)
		{
			// The slider is usable only when the checkbox is both enabled and checked.
			trackTextMaximumTextWidth.Enabled = checkBoxConstrainTextMaximumWidth.Enabled && checkBoxConstrainTextMaximumWidth.Checked;
		}
		
		#region Spell Checking
		/// <summary>
		///  user can indicate that a map should inherit it's spell check option from it's document
		/// </summary>
		private void checkBoxUseDocumentSettingSpellCheck_CheckedChanged(object sender, EventArgs e)
		{
			
			checkBoxSpellCheckAsYouType.Enabled = !checkBoxUseDocumentSettingSpellCheck.Checked;

			if (!_updating && IsMapNotNull() && IsMapDocNotNull())
			{
				// as the checkbox changes the spell check options change, the indicate to the map
				// that the setting is being inherited by being -1, or overridden by being 1
				GetMap().PublicSetContinuousSpellCheckForceLocal( GetMapsDoc().ContinuousSpellCheck(), checkBoxUseDocumentSettingSpellCheck.Checked ? -1 : 1);  // continuous spell checking of child document
			}
		}

		/// <summary>
		///  user indicates that a map should spell check as the user types
		/// </summary>
		private void checkBoxSpellCheckAsYouType_CheckedChanged(object sender, EventArgs e)
		{
			if ( !_updating && IsMapNotNull())
			{
				// indicate that this should override the documents setting through a 1
				GetMap().PublicSetContinuousSpellCheckForceLocal( checkBoxSpellCheckAsYouType.Checked, 1);  // continuous spell checking of child document
			}
		}
		#endregion
		#endregion
		#region Methods
		/// <summary>
		///  update UI for model of this panel, MapViewController
		/// </summary>
		private void UpdateUI()
		{
			// The flag stops the control handlers below from writing back to the map while the UI
			// is being filled from it.
			_updating = true;
			SuspendLayout();
			// The map is not notified during the update, so the observer is detached only to keep
			// the panel from refreshing itself in a loop.
			UnHookConstrainTextChangedEvent();	// prevent feedback
			
			try
			{
				if (IsMapNotNull())
				{
					// A TextMaxWidthSet of 2 marks the width as inherited from the document; any
					// other value means the map holds its own setting.
					checkBoxUseDocumentSettingMaximumWidth.Checked = GetMap().TextMaxWidthSet() == 2;
					checkBoxConstrainTextMaximumWidth.Checked = GetMap().DerivedTextMaxWidthSet();
					// The width must lie between the slider's 20 and 300, as set in the designer.
					trackTextMaximumTextWidth.Value = (decimal)GetMap().DerivedTextMaxWidth();
					checkBoxUseDocumentSettingSpellCheck.Checked = GetMap().ContinuousSpellCheck() == 2;
					checkBoxSpellCheckAsYouType.Checked = GetMap().DerivedContinuousSpellCheck();
				}
			}
			finally
			{
				// Runs in finally so an exception during the update still leaves the observer
				// attached and _updating cleared.
				HookUpConstrainTextChangedEvent();
				ResumeLayout();
				_updating = false;
			}
		}
		#endregion
	}
}
