namespace SyvoRa.Panels
{
    partial class MapLayoutPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapLayoutPanel));
            this.checkBoxUseDocumentSetting4LayoutMode = new System.Windows.Forms.CheckBox();
            this.checkBoxUseDocumentSetting4Spacing = new System.Windows.Forms.CheckBox();
            this.trackTextFirstLevelSpacing = new MineTro.GUI.TrackText();
            this.trackTextSpaceBetweenChildren = new MineTro.GUI.TrackText();
            this.trackTextRepelDistance = new MineTro.GUI.TrackText();
            this.labelFirstLevelSpacing = new System.Windows.Forms.Label();
            this.labelSpaceBetweenChildren = new System.Windows.Forms.Label();
            this.labelRepelDistance = new System.Windows.Forms.Label();
            this.buttonAutoArrangeMap = new System.Windows.Forms.Button();
            this.layoutControl = new SyvoRa.Panels.LayoutModeControl();
            this.layoutModeControl = new LayoutModeControl();
            this.SuspendLayout();
            // 
            // checkBoxUseDocumentSetting4LayoutMode
            // 
            resources.ApplyResources(this.checkBoxUseDocumentSetting4LayoutMode, "checkBoxUseDocumentSetting4LayoutMode");
            this.checkBoxUseDocumentSetting4LayoutMode.Name = "checkBoxUseDocumentSetting4LayoutMode";
            this.checkBoxUseDocumentSetting4LayoutMode.UseVisualStyleBackColor = true;
            this.checkBoxUseDocumentSetting4LayoutMode.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSetting4LayoutMode_CheckedChanged);
            // 
            // checkBoxUseDocumentSetting4Spacing
            // 
            resources.ApplyResources(this.checkBoxUseDocumentSetting4Spacing, "checkBoxUseDocumentSetting4Spacing");
            this.checkBoxUseDocumentSetting4Spacing.Name = "checkBoxUseDocumentSetting4Spacing";
            this.checkBoxUseDocumentSetting4Spacing.UseVisualStyleBackColor = true;
            this.checkBoxUseDocumentSetting4Spacing.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSetting4Spacing_CheckedChanged);
            // 
            // trackTextFirstLevelSpacing
            // 
            resources.ApplyResources(this.trackTextFirstLevelSpacing, "trackTextFirstLevelSpacing");
            this.trackTextFirstLevelSpacing.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.trackTextFirstLevelSpacing.MaxMarkers = 5;
            this.trackTextFirstLevelSpacing.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.trackTextFirstLevelSpacing.Name = "trackTextFirstLevelSpacing";
            this.trackTextFirstLevelSpacing.Precision = 0;
            this.trackTextFirstLevelSpacing.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.trackTextFirstLevelSpacing.ValueChanged += new System.EventHandler(this.trackTextFirstLevelSpacing_ValueChanged);
            // 
            // trackTextSpaceBetweenChildren
            // 
            resources.ApplyResources(this.trackTextSpaceBetweenChildren, "trackTextSpaceBetweenChildren");
            this.trackTextSpaceBetweenChildren.Maximum = new decimal(new int[] {
            135,
            0,
            0,
            0});
            this.trackTextSpaceBetweenChildren.MaxMarkers = 5;
            this.trackTextSpaceBetweenChildren.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.trackTextSpaceBetweenChildren.Name = "trackTextSpaceBetweenChildren";
            this.trackTextSpaceBetweenChildren.Precision = 0;
            this.trackTextSpaceBetweenChildren.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.trackTextSpaceBetweenChildren.ValueChanged += new System.EventHandler(this.trackTextSpaceBetweenChildren_ValueChanged);
            // 
            // trackTextRepelDistance
            // 
            resources.ApplyResources(this.trackTextRepelDistance, "trackTextRepelDistance");
            this.trackTextRepelDistance.Maximum = new decimal(new int[] {
            55,
            0,
            0,
            0});
            this.trackTextRepelDistance.MaxMarkers = 5;
            this.trackTextRepelDistance.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.trackTextRepelDistance.Name = "trackTextRepelDistance";
            this.trackTextRepelDistance.Precision = 0;
            this.trackTextRepelDistance.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.trackTextRepelDistance.ValueChanged += new System.EventHandler(this.trackTextRepelDistance_ValueChanged);
            // 
            // labelFirstLevelSpacing
            // 
            resources.ApplyResources(this.labelFirstLevelSpacing, "labelFirstLevelSpacing");
            this.labelFirstLevelSpacing.Name = "labelFirstLevelSpacing";
            // 
            // labelSpaceBetweenChildren
            // 
            resources.ApplyResources(this.labelSpaceBetweenChildren, "labelSpaceBetweenChildren");
            this.labelSpaceBetweenChildren.Name = "labelSpaceBetweenChildren";
            // 
            // labelRepelDistance
            // 
            resources.ApplyResources(this.labelRepelDistance, "labelRepelDistance");
            this.labelRepelDistance.Name = "labelRepelDistance";
            // 
            // buttonAutoArrangeMap
            // 
            resources.ApplyResources(this.buttonAutoArrangeMap, "buttonAutoArrangeMap");
            this.buttonAutoArrangeMap.Name = "buttonAutoArrangeMap";
            this.buttonAutoArrangeMap.UseVisualStyleBackColor = true;
            this.buttonAutoArrangeMap.Click += new System.EventHandler(this.buttonAutoArrangeMap_Click);
            // 
            // layoutControl
            // 
            resources.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.BackColor = System.Drawing.Color.Transparent;
            this.layoutControl.LayoutMode = MineTro.GUI.LAYOUT.LAYOUT_NONE;
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.LayoutModeChanged += new System.EventHandler<SyvoRa.Panels.LayoutModeChangedEventArgs>(this.layoutModeControl_LayoutModeChanged);
            // 
            // layoutModeControl
            // 
            resources.ApplyResources(this.layoutModeControl, "layoutModeControl");
            this.layoutModeControl.BackColor = System.Drawing.Color.Transparent;
            this.layoutModeControl.LayoutMode = MineTro.GUI.LAYOUT.LAYOUT_NONE;
            this.layoutModeControl.Name = "layoutModeControl";
            this.layoutModeControl.LayoutModeChanged += new System.EventHandler<SyvoRa.Panels.LayoutModeChangedEventArgs>(this.layoutModeControl_LayoutModeChanged);
            // 
            // MapLayoutPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.buttonAutoArrangeMap);
            this.Controls.Add(this.labelRepelDistance);
            this.Controls.Add(this.labelSpaceBetweenChildren);
            this.Controls.Add(this.labelFirstLevelSpacing);
            this.Controls.Add(this.trackTextRepelDistance);
            this.Controls.Add(this.trackTextSpaceBetweenChildren);
            this.Controls.Add(this.trackTextFirstLevelSpacing);
            this.Controls.Add(this.checkBoxUseDocumentSetting4Spacing);
            this.Controls.Add(this.checkBoxUseDocumentSetting4LayoutMode);
            this.Name = "MapLayoutPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxUseDocumentSetting4LayoutMode;
        private System.Windows.Forms.CheckBox checkBoxUseDocumentSetting4Spacing;
        private MineTro.GUI.TrackText trackTextFirstLevelSpacing;
        private MineTro.GUI.TrackText trackTextSpaceBetweenChildren;
        private MineTro.GUI.TrackText trackTextRepelDistance;
        private System.Windows.Forms.Label labelFirstLevelSpacing;
        private System.Windows.Forms.Label labelSpaceBetweenChildren;
        private System.Windows.Forms.Label labelRepelDistance;
        private System.Windows.Forms.Button buttonAutoArrangeMap;
        private LayoutModeControl layoutControl;
        private LayoutModeControl layoutModeControl;
    }
}
