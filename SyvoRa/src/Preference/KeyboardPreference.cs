/*
 * Shows and edits the keyboard bindings held by the shared KeyController, either through a preset
 * chosen in the combo box or one ShortcutText control at a time. A preset writes all eight
 * bindings to KeyController and then calls Setup, which copies them back into the controls while
 * the ignoreChange flag mutes their change handlers. A manual edit goes the other way: its handler
 * stores the new key in KeyController, clears clashing keys in other controls, and switches the
 * combo to the custom entry.
 */
using SyvoRa;
using System;
using System.Windows.Forms;
using MineTro.GUI;

namespace SyvoRa.Preference {
	public partial class KeyboardPreference : UserControl, IPreferencePanel {
		/// <summary>
		/// True only while Setup fills the controls, so the ShortcutChanged handlers skip writing
		/// back and skip collision checks.
		/// </summary>
		private bool ignoreChange;

		public KeyboardPreference() {
			InitializeComponent();
			comboSettings.DataSource = new string[] { MsgStr.Custom, "Windows", "MacOSX" };
		}

		/// <summary>
		/// Only the literal names "Windows" and "MacOSX" match a preset, so the custom entry
		/// changes nothing. Setup then runs so the controls show the new bindings.
		/// </summary>
		private void comboSettings_SelectedIndexChanged(object sender, EventArgs e) {
			object selectedItem = comboSettings.SelectedItem;
			KeyController kc = KeyController.Shared;
			if ("Windows".Equals(selectedItem) ) {
				kc.AddBranchKey = Keys.Insert;
				kc.AddSiblingKey = Keys.Return;
				kc.AddAttachedText = Keys.Control | Keys.Shift | Keys.A;
				kc.AutoArrangeBranch = Keys.Control | Keys.Oemplus;
				kc.EnterEditModeKey = Keys.F2;
				kc.LeaveEditMode = Keys.Return;
				kc.CancelEditMode = Keys.Escape;
				kc.InverseModeKey = Keys.Space;
				Setup();
			} else if ("MacOSX".Equals(selectedItem)) {
				kc.AddBranchKey = Keys.Tab | Keys.Shift;
				kc.AddSiblingKey = Keys.Tab;
				kc.AddAttachedText = Keys.Control | Keys.Shift | Keys.A;
				kc.AutoArrangeBranch = Keys.Control | Keys.Oemplus;
				kc.EnterEditModeKey = Keys.Return;
				kc.LeaveEditMode = Keys.Escape;
				// This preset leaves cancel unbound, because Escape already leaves edit mode here.
				kc.CancelEditMode = Keys.None;
				kc.InverseModeKey = Keys.Space;
				Setup();
			} // NOOP for customized.
		}

		#region IPreferencePanel メンバ
		/// <summary>
		/// The finally block clears ignoreChange even if a setter throws, so later user edits are
		/// never silently dropped.
		/// </summary>
		public void Setup() {
			ignoreChange = true;
			try {
				KeyController kc = KeyController.Shared;
				shortcutAddChild.Shortcut = kc.AddBranchKey;
				shortcutAddSibling.Shortcut = kc.AddSiblingKey;
				shortcutAttachTextGr.Shortcut = kc.AddAttachedText;
				shortcutAutoArrange.Shortcut = kc.AutoArrangeBranch;
				shortcutEdit.Shortcut = kc.EnterEditModeKey;
				shortcutStopEdit.Shortcut = kc.LeaveEditMode;
				shortcutCancelEdit.Shortcut = kc.CancelEditMode;
				shortcutSwitchMode.Shortcut = kc.InverseModeKey;
			} finally {
				ignoreChange = false;
			}
		}
		#endregion
		
		/// <summary>
		/// Each handler below does the same thing: it stores its control's key in KeyController,
		/// then checks that key for clashes. Only stop-edit and cancel-edit pass true.
		/// </summary>
		private void shortcutAddChild_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.AddBranchKey = shortcutAddChild.Shortcut;
			CollisionDetection(shortcutAddChild, false);
		}
		private void shortcutAddSibling_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.AddSiblingKey = shortcutAddSibling.Shortcut;
			CollisionDetection(shortcutAddSibling, false);
		}
		private void shortcutAttachTextGr_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.AddAttachedText = shortcutAttachTextGr.Shortcut;
			CollisionDetection(shortcutAttachTextGr, false);
		}
		private void shortcutEdit_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.EnterEditModeKey = shortcutEdit.Shortcut;
			CollisionDetection(shortcutEdit, false);
		}
		private void shortcutStopEdit_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.LeaveEditMode = shortcutStopEdit.Shortcut;
			CollisionDetection(shortcutStopEdit, true);
		}
		private void shortcutCancelEdit_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.CancelEditMode = shortcutCancelEdit.Shortcut;
			CollisionDetection(shortcutCancelEdit, true);
		}

		private void shortcutSwitchMode_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.InverseModeKey = shortcutSwitchMode.Shortcut;
			CollisionDetection(shortcutSwitchMode, false);
		}
		private void shortcutAutoArrange_ShortcutChanged(object sender, EventArgs e) {
			if (ignoreChange) {
				return;
			}
			KeyController.Shared.AutoArrangeBranch = shortcutAutoArrange.Shortcut;
			CollisionDetection(shortcutAutoArrange, false);
		}

		/// <summary>
		/// Two separate groups are checked. In the six-key group, any other control with the same
		/// key is cleared. For example, setting AddSibling to Insert after the Windows preset
		/// clears AddChild. The stop and cancel pair is never compared with the six, so Return can
		/// serve both AddSibling and LeaveEditMode.
		/// </summary>
		private void CollisionDetection(ZendeRel.Controls.ShortcutText st, bool editModeShortCut) {
			if (!editModeShortCut) {
				if (shortcutAddChild != st && shortcutAddChild.Shortcut == st.Shortcut) {
					shortcutAddChild.Shortcut = Keys.None;
				}
				if (shortcutAddSibling != st && shortcutAddSibling.Shortcut == st.Shortcut) {
					shortcutAddSibling.Shortcut = Keys.None;
				}
				if (shortcutAttachTextGr != st && shortcutAttachTextGr.Shortcut == st.Shortcut) {
					shortcutAttachTextGr.Shortcut = Keys.None;
				}
				if (shortcutAutoArrange != st && shortcutAutoArrange.Shortcut == st.Shortcut) {
					shortcutAutoArrange.Shortcut = Keys.None;
				}
				if (shortcutEdit != st && shortcutEdit.Shortcut == st.Shortcut) {
					shortcutEdit.Shortcut = Keys.None;
				}
				if (shortcutSwitchMode != st && shortcutSwitchMode.Shortcut == st.Shortcut) {
					shortcutSwitchMode.Shortcut = Keys.None;
				}
			} else {
				// A control is cleared only when stop and cancel both hold st's key, meaning the
				// two share one key.
				if (shortcutStopEdit != st && shortcutStopEdit.Shortcut == st.Shortcut && shortcutCancelEdit.Shortcut == st.Shortcut) {
					shortcutStopEdit.Shortcut = Keys.None;
				}
				if (shortcutCancelEdit != st && shortcutStopEdit.Shortcut == st.Shortcut && shortcutCancelEdit.Shortcut == st.Shortcut) {
					shortcutCancelEdit.Shortcut = Keys.None;
				}
			}

			// Any manual edit marks the bindings as custom. Because the custom entry is a no-op in
			// the selection handler, this never overwrites what was just set.
			comboSettings.SelectedItem = MsgStr.Custom;
		}

	}
}
