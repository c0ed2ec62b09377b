namespace SyvoRa.Panels
{
    /// <summary>
    /// Hides the at-cursor button and shifts the others left into its slot.
    /// </summary>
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
            // buttonXBaseChangeBranchType
            this.buttonXBaseChangeBranchType.ColorScheme.DockSiteBackColorGradientAngle = 0;
            // buttonXBaseAddChild
            this.buttonXBaseAddChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddChild.Location = new System.Drawing.Point(50, 4);
            
            // buttonXBaseAddSibling
            this.buttonXBaseAddSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddSibling.Location = new System.Drawing.Point(93, 4);
            
            // buttonXBaseSuggestChild
            this.buttonXBaseSuggestChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSuggestChild.Location = new System.Drawing.Point(136, 4);
            
            // buttonXBaseSuggestSibling
            this.buttonXBaseSuggestSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSuggestSibling.Location = new System.Drawing.Point(179, 4);
            
            // buttonXBaseAddChildAtCursor
            this.buttonXBaseAddChildAtCursor.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddChildAtCursor.Visible = false;
            // BranchAddBranchPanel
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "BranchAddBranchPanel";
            this.Size = new System.Drawing.Size(227, 68);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
