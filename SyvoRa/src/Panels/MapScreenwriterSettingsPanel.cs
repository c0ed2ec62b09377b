/*
 * Edits a map's page-break settings for dialogue and scenes, either as values local to the map or
 * by taking the document-wide values. UpdateUI copies the map's current values into the checkboxes
 * and textboxes. Each control's change handler writes its own value back through a matching Save
 * method, then calls UpdateUI again. The isUpdating flag is shared by these paths so that values
 * written by UpdateUI are not saved back. The use-document checkbox switches all ten settings at
 * once and disables the other controls while it is checked.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
	public partial class MapScreenwriterSettingsPanel : BasePanel
    {
        public MapScreenwriterSettingsPanel(IUIContext context): base(context)
        {
            // Builds the controls and wires every TextChanged and CheckedChanged handler, so those
            // handlers can fire as soon as UpdateUI starts assigning values.
            InitializeComponent();
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            // The map values are loaded only once the window handle exists, not in the
            // constructor.
            base.OnHandleCreated(e);

            // Update things at this time
            UpdateUI();
        }
        #region UI
        /// <summary>
        /// Flag to notify that we are updating.
        /// </summary>
        bool isUpdating = false;
        /// <summary>
        /// Updates this dialog with the current status.
        /// </summary>
        public void UpdateUI()
        {
            // Set the flag
            isUpdating = true;

            // The finally block clears isUpdating even if a map call throws; otherwise every later
            // change handler would skip its save.
            try
            {
                // Make sure we have a map
                if (IsMapNotNull())
                {
                    // Setting Checked or Text here raises the change handlers, which do nothing
                    // while isUpdating is true, so these assignments are never written back to the
                    // map.
                    this.checkboxDialogBreaksAutomaticCharContinued.Checked = GetMap().DerivedIsSwDialogueAutoChar();
                    this.checkboxDialogBreaksBottomPage.Checked = GetMap().DerivedIsSwDialogueBOPage();
                    // This getter returns a non-boolean value, so any nonzero result counts as
                    // checked; the same rule applies to the scene top-of-next-page box below.
                    this.checkboxDialogBreaksTopNextPage.Checked = GetMap().DerivedIsSwDialogueTONPage() != 0;
                    this.textboxDialogBreaksBottomPage.Text = GetMap().DerivedSwDialogueBOPageText().ToString();
                    this.textboxDialogBreaksTopNextPage.Text = GetMap().DerivedSwDialogueTONPageText().ToString();

                    this.checkboxSceneBreaksAutoContinuedNum.Checked = GetMap().DerivedIsSceneContNoSwitch();
                    this.checkboxSceneBreaksBottomPage.Checked = GetMap().DerivedIsSwSceneBOPage();
                    this.checkboxSceneBreaksTopNextPage.Checked = GetMap().DerivedIsSwSceneTONPage() != 0;
                    this.textboxSceneBreaksBottomPage.Text = GetMap().DerivedSwSceneBOPageText().ToString();
                    this.textboxSceneBreaksTopNextPage.Text = GetMap().DerivedSwSceneTONPageText().ToString();

                    // The checkbox label is built from the scene bottom-of-page text just assigned
                    // above, e.g. a text of "ABC" gives the label "ABC (#)".
                    this.checkboxSceneBreaksAutoContinuedNum.Text = String.Format("{0} (#)", 
                        this.textboxSceneBreaksBottomPage.Text);

                    // Unlike the lines above, this reads the raw IsSwDialogueBOPage value rather
                    // than a Derived one, and it is checked only when that value equals 2.
                    // Changing Checked here runs checkBoxUseDocumentSetting_CheckedChanged, whose
                    // enable/disable step runs even during an update.
                    this.checkBoxUseDocumentSetting.Checked = (GetMap().IsSwDialogueBOPage() == 2);
                }

            }
            finally
            {
                // Clear the flag
                isUpdating = false;
            }
        }
        #endregion

        #region Control Event Handlers
        /// <summary>
        /// Any user edit stores the control's value as a local map setting (forceLocal true), then
        /// reloads all controls so every one shows the map's resulting values.
        /// </summary>
        private void textboxDialogBreaksBottomPage_TextChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the text

                SaveDialogBreaksBottomPage(true);
                // Update the UI
                UpdateUI();
            }
        }
        private void textboxDialogBreaksTopNextPage_TextChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the text
                SaveDialogBreaksTopNextPage(true);

                // Update the UI
                UpdateUI();
            }
        }
        private void textboxSceneBreaksBottomPage_TextChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the text
                SaveSceneBreaksBottomPage(true);

                // Update the UI
                UpdateUI();
            }
        }
        private void textboxSceneBreaksTopNextPage_TextChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the text
                SaveSceneBreaksTopNextPage(true);

                // Update the UI
                UpdateUI();
            }
        }
        /// <summary>
        /// Same save-then-refresh pattern as the text handlers, but for the dialogue bottom-of-page
        /// check state.
        /// </summary>
        private void checkboxDialogBreaksBottomPage_CheckedChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the check state
                SaveDialogBreaksBottomPageCheck(true);

                // Update the UI
                UpdateUI();
            }
        }
        private void checkboxDialogBreaksTopNextPage_CheckedChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the check state
                SaveDialogueBreaksTopNextPageCheck(true);

                // Update the UI
                UpdateUI();
            }
        }
        private void checkboxDialogBreaksAutomaticCharContinued_CheckedChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the check state
                SaveDialogBreaksAutomaticCharContinued(true);

                // Update the UI
                UpdateUI();
            }
        }
        private void checkboxSceneBreaksBottomPage_CheckedChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the check state
                SaveSceneBreaksBottomPageCheck(true);

                // Update the UI
                UpdateUI();
            }
        }
        private void checkboxSceneBreaksTopNextPage_CheckedChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the check state
                SaveSceneBreaksTopNextPageCheck(true);

                // Update the UI
                UpdateUI();
            }
        }

        /// <summary>
        /// The scene auto-continued checkbox is saved through the IsSceneContNoSwitch setting pair,
        /// not an AutoContinued one.
        /// </summary>
        private void checkboxSceneBreaksAutoContinuedNum_CheckedChanged(object sender, EventArgs e)
        {
            // Only if not updating
            if (!isUpdating && IsMapNotNull())
            {
                // Save the check state
                SaveSceneBreaksAutoContinuem(true);

                // Update the UI
                UpdateUI();
            }
        }
        /// <summary>
        /// Each Save method picks its source from forceLocal. When true, it takes the control's
        /// current value and passes 1 to the map setter. When false, it takes the value from
        /// GetMapsDoc() and passes -1.
        /// </summary>
        private void SaveDialogBreaksBottomPage(bool forceLocal)
        {
            // The TextBox string is assigned straight to the NSString type that the map setter
            // accepts.
            GNUstep.Foundation.NSString val = this.textboxDialogBreaksBottomPage.Text;
            // When the document setting applies, the textbox contents are ignored entirely.
            if (!forceLocal)
                val = GetMapsDoc().SwDialogueBOPageText();
            GetMap().PublicSetSwDialogueBOPageTextForceLocal(val, forceLocal ? 1 : -1);
            
        }
        private void SaveDialogBreaksTopNextPage(bool forceLocal)
        {
            GNUstep.Foundation.NSString val = this.textboxDialogBreaksTopNextPage.Text;
            if (!forceLocal)
                val = GetMapsDoc().SwDialogueTONPageText();
            GetMap().PublicSetSwDialogueTONPageTextForceLocal(val, forceLocal ? 1 : -1);
        }
        private void SaveSceneBreaksBottomPage(bool forceLocal)
        {
            GNUstep.Foundation.NSString val = this.textboxSceneBreaksBottomPage.Text;
            if (!forceLocal)
                val = GetMapsDoc().SwSceneBOPageText();
            GetMap().PublicSetSwSceneBOPageTextForceLocal(val, forceLocal ? 1 : -1);
        }
        private void SaveSceneBreaksTopNextPage(bool forceLocal)
        {
            GNUstep.Foundation.NSString val = this.textboxSceneBreaksTopNextPage.Text;
            if (!forceLocal)
                val = GetMapsDoc().SwSceneTONPageText();
            GetMap().PublicSetSwSceneTONPageTextForceLocal(val, forceLocal ? 1 : -1);
        }
        /// <summary>
        /// The checkbox variants follow the same rule with a bool value in place of text.
        /// </summary>
        private void SaveDialogBreaksBottomPageCheck(bool forceLocal)
        {
            bool val = this.checkboxDialogBreaksBottomPage.Checked;
            if (!forceLocal)
                val = GetMapsDoc().IsSwDialogueBOPage();
            GetMap().PublicSetIsSwDialogueBOPageForceLocal(val, forceLocal ? 1 : -1);
        }
        private void SaveDialogueBreaksTopNextPageCheck(bool forceLocal)
        {
            bool val = this.checkboxDialogBreaksTopNextPage.Checked;
            if (!forceLocal)
                val = GetMapsDoc().IsSwDialogueTONPage();
            GetMap().PublicSetIsSwDialogueTONPageForceLocal(val, forceLocal ? 1 : -1);
        }
        private void SaveDialogBreaksAutomaticCharContinued(bool forceLocal)
        {
            bool val = this.checkboxDialogBreaksAutomaticCharContinued.Checked;
            if (!forceLocal)
                val = GetMapsDoc().IsSwDialogueAutoChar();
            GetMap().PublicSetIsSwDialogueAutoCharForceLocal(val, forceLocal ? 1 : -1);
        }
        private void SaveSceneBreaksBottomPageCheck(bool forceLocal)
        {
            bool val = this.checkboxSceneBreaksBottomPage.Checked;
            if(!forceLocal)
                val = GetMapsDoc().IsSwSceneBOPage();
            GetMap().PublicSetIsSwSceneBOPageForceLocal(val, forceLocal ? 1 : -1);
        }
        private void SaveSceneBreaksTopNextPageCheck(bool forceLocal)
        {
            bool val = this.checkboxSceneBreaksTopNextPage.Checked;
            if (!forceLocal)
                val = GetMapsDoc().IsSwSceneTONPage();
            GetMap().PublicSetIsSwSceneTONPageForceLocal(val, forceLocal ? 1 : -1);
        }
        /// <summary>
        /// Reads the scene auto-continued checkbox but writes the map's ContNoSwitch setting,
        /// matching the getter UpdateUI uses for this checkbox.
        /// </summary>
        private void SaveSceneBreaksAutoContinuem(bool forceLocal)
        {
            bool val = this.checkboxSceneBreaksAutoContinuedNum.Checked;
            if (!forceLocal)
                val = GetMapsDoc().IsSceneContNoSwitch();
            GetMap().PublicSetIsSwSceneContNoSwitchForceLocal(val, forceLocal ? 1 : -1);
        }

        #endregion

        /// <summary>
        /// This handler has no isUpdating guard around the enable/disable loop. That lets
        /// UpdateUI's assignment to this checkbox also sync the enabled state of the other
        /// controls.
        /// </summary>
        private void checkBoxUseDocumentSetting_CheckedChanged(object sender, EventArgs e)
        {
            // Enable or disable all items but this check box
            foreach (Control control in this.Controls)
            {
                // Only top-level controls are visited: the two group boxes and this checkbox.
                // Disabling a group box also disables the checkboxes and textboxes inside it.
                if (control != sender)
                    control.Enabled = !(this.checkBoxUseDocumentSetting.Checked);
            }
           

            // During UpdateUI the toggle only mirrors stored state, so saving would write the same
            // values back.
            if (!isUpdating)
            {
                // Checking the box gives forceLocal false: every setting is taken from the
                // document and passed with -1. Unchecking gives true: the values currently shown
                // in the controls are stored locally with 1.
                bool forceLocal = !checkBoxUseDocumentSetting.Checked;
                // If we're checked, save all the settings as document
                SaveDialogBreaksAutomaticCharContinued(forceLocal);
                // UpdateUI runs only after all ten saves because it overwrites the controls.
                // Refreshing earlier would replace unsaved control values before their own Save
                // methods read them.
                SaveDialogBreaksBottomPage(forceLocal);
                SaveDialogBreaksBottomPageCheck(forceLocal);
                SaveDialogBreaksTopNextPage(forceLocal);
                SaveDialogueBreaksTopNextPageCheck(forceLocal);

                // The five scene settings are saved the same way as the five dialogue settings
                // above, so the map ends up with all ten in one mode.
                SaveSceneBreaksAutoContinuem(forceLocal);
                SaveSceneBreaksBottomPage(forceLocal);
                SaveSceneBreaksBottomPageCheck(forceLocal);
                SaveSceneBreaksTopNextPage(forceLocal);
                SaveSceneBreaksTopNextPageCheck(forceLocal);

                // Then reupdate the UI
                UpdateUI();
            }
        }
    }
}
