/*
 * Shows the hyperlinks of the single selected branch of the current map in an embedded settings
 * control. The panel refreshes whenever the selection changes, and disables itself when no map is
 * open or the selection holds zero or several branches.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using MineTro.Datas;

#endregion

namespace SyvoRa.Panels
{
    public partial class BranchHyperlinkPanel : BasePanel
    {
        #region Constructors

        [DesignOnly(true)]
        public BranchHyperlinkPanel()
        {
            InitializeComponent();
        }

        public BranchHyperlinkPanel(IUIContext context) : base(context)
        {
            InitializeComponent();
            // Init runs before the first UpdateUI, so the control is prepared before
            // EditHyperlinks is first called.
            hyperlinkSettingsControl1.Init();
            UpdateUI();
        }

        #endregion

        #region Protected Methods

        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            UpdateUI();
        }

        #endregion

        #region Private Methods

        private void UpdateUI()
        {
            // Exactly one selected branch is required; with none or several the panel is only
            // disabled, so the control keeps whatever it showed last.
            if ((Context != null) && (Context.GetCurrentMap() != null) && (Context.GetCurrentMap().SelectedBranches().Count() == 1))
            {
                this.Enabled = true;
                NMMapBranch mapBranch = (NMMapBranch)Context.GetCurrentMap().SelectedBranches().ObjectAtIndex(0);

                if (mapBranch != null)
                {
                    this.hyperlinkSettingsControl1.EditHyperlinks(mapBranch, (NMHyperlink)null);
                }
            }
            else
            {
                this.Enabled = false;
            }
        }

        #endregion
    }
}
