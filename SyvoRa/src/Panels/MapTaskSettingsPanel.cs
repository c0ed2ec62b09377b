/*
 * Shows and edits a map's automatic-checkbox setting through two check boxes. UpdateUI copies the
 * map's values into the boxes, and the two CheckedChanged handlers write user changes back through
 * PublicSetAutomaticCheckboxesForceLocal. After a write, OnSettingsChanged refreshes the boxes and
 * raises SettingsChanged. The isUpdating flag keeps UpdateUI's own changes from being written back
 * to the map.
 */
using System;
using System.Windows.Forms;
using ZendeRel.Controls;
using MineTro.GUI;
using GNUstep.AppKit;
using GNUstep.Foundation;
using GNUstep.CoreGraphics;
using GNUstep.CoreGraphics.NVMDocument;
using GNUstep.Foundation.NVMFoundation;
using GNUstep.Foundation.NVMTaskCouncil;
using Extensions;
using OmniExtensions;

namespace SyvoRa.Panels
{
	public class MapTaskSettingsPanel : BasePanel
	{
		private CheckBox checkBoxUseDocumentSettings;
		private CheckBox checkBoxAutomaticCheckboxes;
		/// <summary>
		/// True only while UpdateUI is setting the boxes, so that the CheckedChanged handlers skip
		/// writing to the map.
		/// </summary>
		bool isUpdating;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MapTaskSettingsPanel( IUIContext context )
			: base( context )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapTaskSettingsPanel));
			this.checkBoxUseDocumentSettings = new System.Windows.Forms.CheckBox();
			this.checkBoxAutomaticCheckboxes = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxUseDocumentSettings
			// 
			resources.ApplyResources(this.checkBoxUseDocumentSettings, "checkBoxUseDocumentSettings");
			this.checkBoxUseDocumentSettings.Name = "checkBoxUseDocumentSettings";
			this.checkBoxUseDocumentSettings.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSettings.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSettings_CheckedChanged);
			// 
			// checkBoxAutomaticCheckboxes
			// 
			resources.ApplyResources(this.checkBoxAutomaticCheckboxes, "checkBoxAutomaticCheckboxes");
			this.checkBoxAutomaticCheckboxes.Name = "checkBoxAutomaticCheckboxes";
			this.checkBoxAutomaticCheckboxes.UseVisualStyleBackColor = true;
			this.checkBoxAutomaticCheckboxes.CheckedChanged += new System.EventHandler(this.checkBoxAutomaticCheckboxes_CheckedChanged);
			// 
			// MapTaskSettingsPanel
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.checkBoxAutomaticCheckboxes);
			this.Controls.Add(this.checkBoxUseDocumentSettings);
			this.Name = "MapTaskSettingsPanel";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		protected override void OnHandleCreated(EventArgs e)
		{
			// Fills the boxes once the window handle exists, before base handlers run.
			UpdateUI();
			base.OnHandleCreated(e);
		}

		private void UpdateUI()
		{
			isUpdating = true;
			SuspendLayout();

			try
			{
				if (IsMapNotNull())
				{
					// Checked only when the map's stored value equals the use-document value.
					checkBoxUseDocumentSettings.Checked =
						GetMap().AutomaticCheckBoxes() ==
						(int)DgAutomaticCheckBoxesValue.dgACBUseDocument;
					checkBoxAutomaticCheckboxes.Checked =
						GetMap().DerivedAutomaticCheckBoxes();
				}
			}
			finally
			{
				// Runs in finally so the flag is cleared even if a map call throws.
				isUpdating = false;
				ResumeLayout();
			}
		}

		public event EventHandler SettingsChanged;
		protected virtual void OnSettingsChanged()
		{
			// Re-reads the map so the derived value shown reflects the change just committed.
			if (!isUpdating)
				UpdateUI();
			if ( SettingsChanged != null )
				SettingsChanged( this, EventArgs.Empty );
		}

		private void checkBoxUseDocumentSettings_CheckedChanged(object sender, EventArgs e)
		{
			// Runs before the isUpdating check, so the enabled state also follows changes made by
			// UpdateUI.
			checkBoxAutomaticCheckboxes.Enabled = !checkBoxUseDocumentSettings.Checked;
			if (isUpdating || GetMap() == null)
				return;
			// Passes the document's current value, with the document mask when checked and the
			// local mask otherwise.
			GetMap().PublicSetAutomaticCheckboxesForceLocal(GetMapsDoc().AutomaticCheckBoxes(),
				checkBoxUseDocumentSettings.Checked ? (int)DgCommitMask.dgCMDocumentMask :
				(int)DgCommitMask.dgCMLocalMask);
			OnSettingsChanged();
		}

		private void checkBoxAutomaticCheckboxes_CheckedChanged(object sender, EventArgs e)
		{
			if (isUpdating)
				return;

			if (IsMapNotNull())
			{
				GetMap().PublicSetAutomaticCheckboxesForceLocal(checkBoxAutomaticCheckboxes.Checked,
					(int)DgCommitMask.dgCMLocalMask);
				OnSettingsChanged();
			}
		}
	}
}
