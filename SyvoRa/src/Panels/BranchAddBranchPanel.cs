/*
 * Branch-add panel variant that hides the add-at-cursor button and shifts the four buttons after
 * it left by one slot.
 */
namespace SyvoRa.Panels
{
    class BranchAddBranchPanel : BranchAddPanelBase
    {

        public BranchAddBranchPanel()
        {
            this.InitializeComponent();
        }

        public BranchAddBranchPanel(IUIContext context)
            : base(context)
        {
            this.InitializeComponent();
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // The base layout is already scaled to the font, so the buttons move by its own slot width.
            int slot = this.buttonXBaseAddChild.Left - this.buttonXBaseAddChildAtCursor.Left;
            // buttonXBaseChangeBranchType
            this.buttonXBaseChangeBranchType.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // buttonXBaseAddChild
            this.buttonXBaseAddChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddChild.Left -= slot;
            
            // buttonXBaseAddSibling
            this.buttonXBaseAddSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddSibling.Left -= slot;
            
            // buttonXBaseSuggestChild
            this.buttonXBaseSuggestChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSuggestChild.Left -= slot;
            
            // buttonXBaseSuggestSibling
            this.buttonXBaseSuggestSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSuggestSibling.Left -= slot;
            
            // buttonXBaseAddChildAtCursor
            this.buttonXBaseAddChildAtCursor.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddChildAtCursor.Visible = false;
            // BranchAddBranchPanel
            this.Name = "BranchAddBranchPanel";
            this.Size = new System.Drawing.Size(227, 68);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
