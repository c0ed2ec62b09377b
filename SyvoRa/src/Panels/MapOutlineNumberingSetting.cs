/*
 * Shows and edits one map's outline numbering: ordering mode, numbering depth, child top-down
 * order and outline format, each with a checkbox for taking the document's setting. UpdateUI
 * copies the map's values into the controls while isUpdating is set, so the change handlers skip
 * writing them back. User edits go to the map's PublicSet…ForceLocal methods, where 1 marks a
 * local value and -1 or 0 goes back to the document. While the window handle exists, three
 * notifications trigger a refresh when they concern the shown map.
 */
using MineTro.Objects;
using MineTro.GUI;
using ZendeRel.Controls;
using GNUstep.Foundation;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
	public partial class MapOutlineNumberingSetting : BasePanel
	{
		public	MapOutlineNumberingSetting( IUIContext context ) : base( context )
		{
			InitializeComponent();
			outlineFormatPanel1.OutlineFormatChanged += new System.EventHandler( outlineFormatPanel1_OutlineFormatChanged );
		}

		/// <summary>
		/// Observers are added when the handle is created and removed in OnHandleDestroyed, so each
		/// hook has a matching unhook; neither happens in the designer.
		/// </summary>
		protected override void OnHandleCreated( System.EventArgs e )
		{
			base.OnHandleCreated( e );
			if ( !DesignMode )
			{
				HookUpEvents();
				UpdateUI();
			}
		}

		protected override void OnHandleDestroyed( System.EventArgs e )
		{
			base.OnHandleDestroyed( e );
			if ( !DesignMode )
			{
				UnHookEvents();
			}
		}

		private	void	HookUpEvents()
		{
			ObjectiveCBridge.Observers[ "OutlineFormatSettingChangedNotification" ] += OnSomethingChanged;
			ObjectiveCBridge.Observers[ "OutlineNumbersToLevelChangedNotification" ] += OnSomethingChanged;
			ObjectiveCBridge.Observers[ "ChildOutlineNumbersTopDownChangedNotification" ] += OnSomethingChanged;
		}

		private void	UnHookEvents()
		{
			ObjectiveCBridge.Observers[ "OutlineFormatSettingChangedNotification" ] -= OnSomethingChanged;
			ObjectiveCBridge.Observers[ "OutlineNumbersToLevelChangedNotification" ] -= OnSomethingChanged;
			ObjectiveCBridge.Observers[ "ChildOutlineNumbersTopDownChangedNotification" ] -= OnSomethingChanged;
		}

		/// <summary>
		/// Notifications with no object, or with a different map, are ignored so other maps'
		/// changes don't redraw this panel.
		/// </summary>
		private	void	OnSomethingChanged( NSNotification n )
		{
			id iMap = n.Object();
			if ( iMap == null || iMap != GetMap() )
			{
				return;
			}
			UpdateUI();
		}

		/// <summary>
		/// True only inside UpdateUI; handlers still adjust Enabled but return before committing,
		/// so filling controls is not taken as a user edit.
		/// </summary>
		private	bool isUpdating;
		void UpdateUI()
		{
			isUpdating = true;
			SuspendLayout();
			try
			{
				if ( IsMapNotNull() )
				{
					NSArray iFormat = GetMap().DerivedOutlineFormatSettings();
					outlineFormatPanel1.SetOutlineFormat( iFormat );
					// A map with zero own format settings is treated as using the document's
					// format.
					checkBoxUseDocumentSettingOutlineFormat.Checked = GetMap().CountOfOutlineFormatSettings() == 0;

					int iNumbersToLevel = GetMap().OutlineNumbersToLevel();
					// -1 means the map has no own level. The checkbox is ticked and the numeric
					// shows the derived level instead, e.g. own -1 with derived 3 shows 3.
					if ( iNumbersToLevel == -1 )
					{
						checkBoxUseDocumentSettingOutlineToLevel.Checked = true;
						iNumbersToLevel = GetMap().DerivedOutlineNumbersToLevel();
					}
					else
					{
						checkBoxUseDocumentSettingOutlineToLevel.Checked = false;
					}
					// Assigning a Value outside the control's Minimum and Maximum throws
					// ArgumentOutOfRangeException.
					numericUpDownOutlineNumbersToLevel.Value = iNumbersToLevel;

					checkBoxChildOutlineNumbersTopDown.Checked = GetMap().DerivedChildOutlineNumberingTopDown();

					ORDER_GRAPHICS	iMode = ( ORDER_GRAPHICS ) GetMap().DerivedOrderingMode();
					checkBoxUseDocumentSettingOurlineNumbering.Checked = false;
					buttonXBaseClockWiseFromHorizontal.Checked =
					buttonXBaseClockWiseFromTop.Checked =
					buttonXBaseDownBothSidesLeftFirst.Checked =
					buttonXBaseDownBothSidesRightFirst.Checked = false;

					switch ( iMode )
					{
					case ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_TOP:
						buttonXBaseClockWiseFromTop.Checked = true;
						break;
					case ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_HORIZONTAL:
						buttonXBaseClockWiseFromHorizontal.Checked = true;
						break;
					// The two down-both-sides buttons show each other's picture, so each stands for
					// the order of its picture, as in the document's numbering popup.
					case ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_RIGHT_THEN_LEFT:
						buttonXBaseDownBothSidesLeftFirst.Checked = true;
						break;
					case ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_LEFT_THEN_RIGHT:
						buttonXBaseDownBothSidesRightFirst.Checked = true;
						break;
					case ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_VERTICAL:
						// No buttons for vertical currently...
					default:
						// The statement after the switch always overwrites this checkbox value
						// with whether the map's own OrderingMode is negative, so the switch
						// effectively only picks the button.
						checkBoxUseDocumentSettingOurlineNumbering.Checked = true;
						break;
					}
					// Special case... forced local but cause the document property info.
					checkBoxUseDocumentSettingOurlineNumbering.Checked = GetMap().OrderingMode() < 0;

					if ( iMode != ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_TOP &&
						iMode != ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_HORIZONTAL )
					{
						checkBoxChildOutlineNumbersTopDown.Enabled = false;
						checkBoxChildOutlineNumbersTopDown.CheckState = CheckState.Indeterminate;
					}
					else
					{
						checkBoxChildOutlineNumbersTopDown.Enabled = !checkBoxUseDocumentSettingOutlineToLevel.Checked;
						checkBoxChildOutlineNumbersTopDown.CheckState = checkBoxChildOutlineNumbersTopDown.Checked ? CheckState.Checked : CheckState.Unchecked;
					}
				}
			}
			finally
			{
				// Runs even if a map call throws, so handlers never stay silenced.
				isUpdating = false;
				ResumeLayout();
			}
		}

		/// <summary>
		/// Enabling runs even during UpdateUI so the buttons always follow the checkbox.
		/// </summary>
		private void checkBoxUseDocumentSettingOurlineNumbering_CheckedChanged( object sender, System.EventArgs e )
		{
			buttonXBaseClockWiseFromHorizontal.Enabled =
				buttonXBaseClockWiseFromTop.Enabled =
				buttonXBaseDownBothSidesLeftFirst.Enabled =
				buttonXBaseDownBothSidesRightFirst.Enabled = !checkBoxUseDocumentSettingOurlineNumbering.Checked;

			if ( isUpdating )
			{
				return;
			}

			if ( IsMapNotNull() )
			{
				if ( checkBoxUseDocumentSettingOurlineNumbering.Checked )
				{
					// Ticking sends the vertical mode with -1, and the map then falls back to the
					// document's mode.
					ORDER_GRAPHICS	iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_VERTICAL;
					GetMap().PublicSetOrderingModeForceLocal( ( int ) iMode, -1 );
				}
				else
				{
					// Unticking copies the document's mode in as a local value. Vertical has no
					// button, so it becomes from-top: a document in vertical mode gives the map a
					// local from-top.
					ORDER_GRAPHICS	iMode = ( ORDER_GRAPHICS ) GetMapsDoc().OrderingMode();
					if ( iMode == ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_VERTICAL )
					{
						iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_TOP;
					}
					GetMap().PublicSetOrderingModeForceLocal( ( int ) iMode, 1 );
					UpdateUI();
				}
			}
		}

		private void checkBoxUseDocumentSettingOutlineToLevel_CheckedChanged( object sender, System.EventArgs e )
		{
			checkBoxChildOutlineNumbersTopDown.Enabled = numericUpDownOutlineNumbersToLevel.Enabled = !checkBoxUseDocumentSettingOutlineToLevel.Checked;

			if ( isUpdating )
			{
				return;
			}

			// Ticked commits -1/-1, which UpdateUI later reads as no own level. Unticked commits
			// the numeric's current value as local.
			if ( checkBoxUseDocumentSettingOutlineToLevel.Checked )
			{
				if ( checkBoxUseDocumentSettingOutlineToLevel.Checked )
				{
					if ( IsMapNotNull() )
					{
						GetMap().PublicSetOutlineNumbersToLevelForceLocalCommitting( -1, -1, true );
					}
				}
			}
			else
			{
				if ( IsMapNotNull() )
				{
					GetMap().PublicSetOutlineNumbersToLevelForceLocalCommitting( ( int ) numericUpDownOutlineNumbersToLevel.Value, 1, true );
				}
			}
		}

		private void numericUpDownOutlineNumbersToLevel_ValueChanged( object sender, System.EventArgs e )
		{
			if ( isUpdating )
			{
				return;
			}
			if ( IsMapNotNull() )
			{
				// Each step of the numeric commits at once as a local level.
				GetMap().PublicSetOutlineNumbersToLevelForceLocalCommitting( ( int ) numericUpDownOutlineNumbersToLevel.Value, 1, true );
			}
		}

		private void checkBoxChildOutlineNumbersTopDown_CheckedChanged( object sender, System.EventArgs e )
		{
			if ( isUpdating )
			{
				return;
			}

			if ( IsMapNotNull() )
			{
				GetMap().PublicSetChildOutlineNumberingTopDownForceLocal(
				checkBoxChildOutlineNumbersTopDown.Checked, 1 );
			}
		}

		/// <summary>
		/// Makes the four buttons behave as radio buttons and maps the pressed one to a mode.
		/// Vertical stays only if the sender is none of the four. UpdateUI then refreshes the
		/// checkbox and the enabled state of the child top-down option.
		/// </summary>
		void buttonXBaseOrderingMode_Click( object sender, System.EventArgs e )
		{
			if ( IsMapNotNull() && sender is ButtonXBase )
			{
				ButtonXBase[] iTheButtons = { buttonXBaseClockWiseFromTop, buttonXBaseClockWiseFromHorizontal, buttonXBaseDownBothSidesLeftFirst, buttonXBaseDownBothSidesRightFirst };
				foreach ( ButtonXBase iButton in iTheButtons )
				{
					iButton.Checked = iButton == sender;
				}

				ButtonXBase	iSenderButton = sender as ButtonXBase;

				ORDER_GRAPHICS iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_VERTICAL;
				if ( iSenderButton == buttonXBaseClockWiseFromTop )
				{
					iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_TOP;
				}
				else if ( iSenderButton == buttonXBaseClockWiseFromHorizontal )
				{
					iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_HORIZONTAL;
				}
				else if ( iSenderButton == buttonXBaseDownBothSidesLeftFirst )
				{
					iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_RIGHT_THEN_LEFT;
				}
				else if ( iSenderButton == buttonXBaseDownBothSidesRightFirst )
				{
					iMode = ORDER_GRAPHICS.NUMBER_OR_STACK_ORDER_GRAPHICS_LEFT_THEN_RIGHT;
				}

				GetMap().PublicSetOrderingModeForceLocal( ( int ) iMode, 1 );

				UpdateUI();
			}
		}

		private void outlineFormatPanel1_OutlineFormatChanged( object sender, System.EventArgs e )
		{
			if ( IsMapNotNull() )
			{
				if ( isUpdating )
				{
					return;
				}

				// The panel's current format is stored as a local setting with 1.
				GetMap().PublicSetOutlineFormatSettingsForceLocal( outlineFormatPanel1.GetOutlineFormat(), 1 );
			}
		}

		private void checkBoxUseDocumentSettingOutlineFormat_CheckedChanged( object sender, System.EventArgs e )
		{
			outlineFormatPanel1.Enabled = !checkBoxUseDocumentSettingOutlineFormat.Checked;
			if ( isUpdating )
			{
				return;
			}
			if ( IsMapNotNull() && IsMapDocNotNull() )
			{
				// Ticked gives option 0 and unticked gives 1. Both pass the document's current
				// format settings, so unticking starts the local format as a copy of the
				// document's.
				int iOption = 1;
				if ( checkBoxUseDocumentSettingOutlineFormat.Checked )
				{
					iOption--;
				}
				GetMap().PublicSetOutlineFormatSettingsForceLocal( GetMapsDoc().OutlineFormatSettings(), iOption );
			}
		}
	}
}
