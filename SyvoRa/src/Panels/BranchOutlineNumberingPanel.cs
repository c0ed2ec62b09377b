/*
 * Shows and edits outline-numbering settings for the branches selected in the current map, using
 * two tri-state check boxes (hide and reset child outline numbers) and an outline format editor.
 * UpdateUI reads every selected branch and sets the controls to match. Each control's change
 * handler writes its value to all selected branches and then calls UpdateUI so the controls show
 * the stored result. The _isUpdating flag, set only while UpdateUI runs, stops change events
 * raised during that refresh from being written back to the branches.
 */
using System;
using System.Windows.Forms;
using MineTro.Datas;
using GNUstep.Foundation;

namespace SyvoRa.Panels
{
    public partial class BranchOutlineNumberingPanel : BasePanel
    {
        public BranchOutlineNumberingPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();
            // Fills the controls from the current selection; this must follow InitializeComponent
            // because UpdateUI uses the controls it creates.
            UpdateUI();
        }
        /// <summary>
        /// True only inside UpdateUI; every handler returns early while it is set.
        /// </summary>
        bool _isUpdating = false;

        void UpdateUI()
        {
            _isUpdating = true;
            try
            {
                NMMap map = Context.GetCurrentMap();
                // With no map the controls keep their previous state, and the finally block still
                // clears the flag.
                if (map == null) return;

                bool first = true;
                // Each all/none pair starts true and a branch that disagrees clears one of them.
                // With an empty selection both stay true and the box shows Checked; one hiding
                // branch plus one non-hiding branch clears both, giving Indeterminate.
                bool hideAll = true;
                bool hideNone = true;
                bool resetAll = true;
                bool resetNone = true;
                NSArray format = null;
                foreach (NMMapBranch branch in map.SelectedBranches())
                {
                    if (branch.HideChildrenOutlineNumbers())
                        hideNone = false;
                    else
                        hideAll = false;
                    if (branch.ResetChildrenOutlineNumbers())
                        resetNone = false;
                    else
                        resetAll = false;

                    // The format shown ends up as the first non-null override among the selected
                    // branches, or null if none has one.
                    if (format == null)
                    {
                        format = branch.ChildrenOutlineNumberFormatOverride();
                    }
                    else if (first)
                    {
                        NSArray otherFormat = branch.ChildrenOutlineNumberFormatOverride();
                        if (format == null)
                            first = (otherFormat == null);
                        else
                            first = format.IsEqualToArray(otherFormat);
                    }
                }
                checkBoxHideChildrenOutlineNumbers.CheckState = 
                    hideAll ? CheckState.Checked : 
                    (hideNone ? CheckState.Unchecked : CheckState.Indeterminate);
                checkBoxResetChildrenOutlineNumbers.CheckState = resetAll ? CheckState.Checked :
                    (resetNone ? CheckState.Unchecked : CheckState.Indeterminate);
                outlineFormatPanel.SetOutlineFormat(format);
            }
            finally
            {
                _isUpdating = false;
            }
        }

        private void checkBoxHideChildrenOutlineNumbers_CheckedChanged(
            object sender, EventArgs e)
        {
            if (_isUpdating) return;
            NMMap map = Context.GetCurrentMap();
            if (map == null) return;
            foreach (NMMapBranch branch in map.SelectedBranches())
            {
                // Every selected branch receives the same value, replacing any mixed state.
                branch.PublicSetChildrenOutlineNumbersHidden(
                    checkBoxHideChildrenOutlineNumbers.Checked);
            }
            // Re-reads the branches so the box reflects what was stored.
            UpdateUI();
        }

        private void checkBoxResetChildrenOutlineNumbers_CheckedChanged(
            object sender, EventArgs e)
        {
            if (_isUpdating) return;
            NMMap map = Context.GetCurrentMap();
            if (map == null) return;
            foreach (NMMapBranch branch in map.SelectedBranches())
            {
                branch.PublicSetChildrenOutlineNumbersReset(
                    checkBoxResetChildrenOutlineNumbers.Checked);
            }
            UpdateUI();
        }

        private void outlineFormatPanel_OutlineFormatChanged(
            object sender, EventArgs e)
        {
            if (_isUpdating) return;
            // The edited format, which may be null, is applied unchanged to all selected branches.
            NSArray format = outlineFormatPanel.GetOutlineFormat();
            NMMap map = Context.GetCurrentMap();
            if (map == null) return;
            foreach (NMMapBranch branch in map.SelectedBranches())
            {
                branch.PublicSetOutlineNumberFormatOverride(format);
            }
            UpdateUI();
        }
    }
}
