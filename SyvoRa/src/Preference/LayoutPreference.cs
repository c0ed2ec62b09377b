/*
 * A preference panel that loads layout settings from NMPreferences and NMRuntime into its
 * controls, and writes each control change straight back. Setup and the snap-line listener set
 * controls while ignoreChanges is true, so their assignments are not echoed back as writes by the
 * change handlers. The panel subscribes to the static SnapLinesChanged event when constructed and
 * unsubscribes on Disposed, which keeps the snap-lines box matched to changes made elsewhere.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa.Preference
{
	public partial class LayoutPreference : UserControl, IPreferencePanel
	{
		/// <summary>
		/// While true, every change handler returns at once.
		/// </summary>
		private bool ignoreChanges = false;
		public LayoutPreference()
		{
			InitializeComponent();
			Disposed += new EventHandler(HDisposed);

			// The static event holds a reference to this panel until HDisposed removes the
			// handler.
			MineTro.GUI.NMRuntime.SnapLinesChanged += HSnapLineChanged;
		}

		void HDisposed(object sender, EventArgs e)
		{
			MineTro.GUI.NMRuntime.SnapLinesChanged -= HSnapLineChanged;
		}

		void HSnapLineChanged(object sender, EventArgs e)
		{
			// The flag stops HSnapLinesChanged from writing the value it just read back to
			// NMRuntime. The finally block clears the flag even if the assignment throws.
			if (ignoreChanges) return;
			ignoreChanges = true;
			try {
				checkSnapLines.Checked = MineTro.GUI.NMRuntime.SnapLines;
			}
			finally {
			ignoreChanges = false;
			}
		}

		public void Setup()
		{
			ignoreChanges = true;
			try {
			checkConstrainTextWidth.Checked = MineTro.Datas.NMPreferences.cls_WidthConstrained();
			
			// The width track is usable only while the constraint box is checked;
			// HConstrainTextWidthChanged keeps this in step later.
			trackMaxTextWidth.Enabled = checkConstrainTextWidth.Checked;
			trackMaxTextWidth.Value = (int)MineTro.Datas.NMPreferences.cls_ConstrainedWidth();
			
			switch (MineTro.Datas.NMPreferences.cls_LayoutAssistanceMode()) {
				case MineTro.Datas.LayoutAssistanceMode.Free:
				// Any mode not listed shares the Free case, so an unknown stored mode shows as
				// Free.
				default: 	radioFreeLayoutMode.Checked = true; break;
				case MineTro.Datas.LayoutAssistanceMode.Assisted: radioAssistedLayoutMode.Checked = true; break;
				case MineTro.Datas.LayoutAssistanceMode.Controlled: radioControlledLayoutMode.Checked = true; break;
			}
			checkSnapLines.Checked = MineTro.GUI.NMRuntime.SnapLines;

			trackFirstLevelSpacing.Value = MineTro.Datas.NMPreferences.cls_BranchSpacingFirstLevel();
			trackChildrenSpacing.Value = MineTro.Datas.NMPreferences.cls_BranchSpacingBetweenChildren();
			trackRepelDistance.Value = MineTro.Datas.NMPreferences.cls_BranchRepelDistance();
			} finally {
			ignoreChanges = false;
			}
		}

		private void HConstrainTextWidthChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			MineTro.Datas.NMPreferences.cls_SetWidthConstrained(checkConstrainTextWidth.Checked);
			trackMaxTextWidth.Enabled = checkConstrainTextWidth.Checked;
		}

		private void HTextWidthValueChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			MineTro.Datas.NMPreferences.cls_SetConstrainedWidth((float)trackMaxTextWidth.Value);
		}

		private void HLayoutModeChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;
			// Runs for every radio whose state flips and reads which one is checked rather than
			// the sender, so each call stores the currently selected mode.
			if (radioFreeLayoutMode.Checked) MineTro.Datas.NMPreferences.cls_SetLayoutAssistanceMode(MineTro.Datas.LayoutAssistanceMode.Free);
			else if (radioAssistedLayoutMode.Checked) MineTro.Datas.NMPreferences.cls_SetLayoutAssistanceMode(MineTro.Datas.LayoutAssistanceMode.Assisted);
			else if (radioControlledLayoutMode.Checked) MineTro.Datas.NMPreferences.cls_SetLayoutAssistanceMode(MineTro.Datas.LayoutAssistanceMode.Controlled);
		}

		private void HSnapLinesChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;
			MineTro.GUI.NMRuntime.SnapLines = checkSnapLines.Checked;
		}

		private void HFirstLevelSpacingChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;
			// The decimal value is cast to int. The tracks use Precision 0, so they hold whole
			// numbers.
			MineTro.Datas.NMPreferences.cls_SetBranchSpacingFirstLevel((int)trackFirstLevelSpacing.Value);
		}

		private void HChildrenSpacingChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;
			MineTro.Datas.NMPreferences.cls_SetBranchSpacingBetweenChildren((int)trackChildrenSpacing.Value);
		}

		private void HRepelDistanceChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;
			MineTro.Datas.NMPreferences.cls_SetBranchRepelDistance((int)trackRepelDistance.Value);
		}
	}
}
