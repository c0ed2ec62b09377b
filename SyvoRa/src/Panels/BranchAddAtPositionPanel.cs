/*
 * Branch-adding panel built on BranchAddPanelBase; the context constructor passes the UI context
 * to the base, and the layout code sets the inherited buttons' dock-site gradient angles to 0.
 */
namespace SyvoRa.Panels
{
    using MineTro.Datas;
    using MineTro.Utils;

    /// <summary>
    /// User interface for adding branches at a position
    /// </summary>
    internal class BranchAddAtPositionPanel : BranchAddPanelBase
    {
        public BranchAddAtPositionPanel()
        {
        }

        public BranchAddAtPositionPanel(IUIContext context)
            : base(context)
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // buttonXBaseChangeBranchType
            // 
            this.buttonXBaseChangeBranchType.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // 
            // buttonXBaseAddChild
            // 
            this.buttonXBaseAddChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // 
            // buttonXBaseAddSibling
            // 
            this.buttonXBaseAddSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // 
            // buttonXBaseSuggestChild
            // 
            this.buttonXBaseSuggestChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // 
            // buttonXBaseSuggestSibling
            // 
            this.buttonXBaseSuggestSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // 
            // buttonXBaseAddChildAtCursor
            // 
            this.buttonXBaseAddChildAtCursor.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // 
            // BranchAddAtPositionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "BranchAddAtPositionPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        
    }
}
