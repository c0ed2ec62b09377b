namespace SyvoRa.Preference
{
    partial class LayoutPreference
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutPreference));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.trackMaxTextWidth = new MineTro.GUI.TrackText();
            this.label1 = new System.Windows.Forms.Label();
            this.checkConstrainTextWidth = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkSnapLines = new System.Windows.Forms.CheckBox();
            this.radioAssistedLayoutMode = new System.Windows.Forms.RadioButton();
            this.radioControlledLayoutMode = new System.Windows.Forms.RadioButton();
            this.radioFreeLayoutMode = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.trackRepelDistance = new MineTro.GUI.TrackText();
            this.label6 = new System.Windows.Forms.Label();
            this.trackChildrenSpacing = new MineTro.GUI.TrackText();
            this.label5 = new System.Windows.Forms.Label();
            this.trackFirstLevelSpacing = new MineTro.GUI.TrackText();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.trackMaxTextWidth);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.checkConstrainTextWidth);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // trackMaxTextWidth
            // 
            resources.ApplyResources(this.trackMaxTextWidth, "trackMaxTextWidth");
            this.trackMaxTextWidth.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.trackMaxTextWidth.MaxMarkers = 11;
            this.trackMaxTextWidth.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.trackMaxTextWidth.Name = "trackMaxTextWidth";
            this.trackMaxTextWidth.Precision = 0;
            this.trackMaxTextWidth.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.trackMaxTextWidth.ValueChanged += new System.EventHandler(this.HTextWidthValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkConstrainTextWidth
            // 
            resources.ApplyResources(this.checkConstrainTextWidth, "checkConstrainTextWidth");
            this.checkConstrainTextWidth.Name = "checkConstrainTextWidth";
            this.checkConstrainTextWidth.UseVisualStyleBackColor = true;
            this.checkConstrainTextWidth.CheckedChanged += new System.EventHandler(this.HConstrainTextWidthChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.checkSnapLines);
            this.groupBox2.Controls.Add(this.radioAssistedLayoutMode);
            this.groupBox2.Controls.Add(this.radioControlledLayoutMode);
            this.groupBox2.Controls.Add(this.radioFreeLayoutMode);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkSnapLines
            // 
            resources.ApplyResources(this.checkSnapLines, "checkSnapLines");
            this.checkSnapLines.Name = "checkSnapLines";
            this.checkSnapLines.UseVisualStyleBackColor = true;
            this.checkSnapLines.CheckedChanged += new System.EventHandler(this.HSnapLinesChanged);
            // 
            // radioAssistedLayoutMode
            // 
            resources.ApplyResources(this.radioAssistedLayoutMode, "radioAssistedLayoutMode");
            this.radioAssistedLayoutMode.Name = "radioAssistedLayoutMode";
            this.radioAssistedLayoutMode.TabStop = true;
            this.radioAssistedLayoutMode.UseVisualStyleBackColor = true;
            this.radioAssistedLayoutMode.CheckedChanged += new System.EventHandler(this.HLayoutModeChanged);
            // 
            // radioControlledLayoutMode
            // 
            resources.ApplyResources(this.radioControlledLayoutMode, "radioControlledLayoutMode");
            this.radioControlledLayoutMode.Name = "radioControlledLayoutMode";
            this.radioControlledLayoutMode.TabStop = true;
            this.radioControlledLayoutMode.UseVisualStyleBackColor = true;
            this.radioControlledLayoutMode.CheckedChanged += new System.EventHandler(this.HLayoutModeChanged);
            // 
            // radioFreeLayoutMode
            // 
            resources.ApplyResources(this.radioFreeLayoutMode, "radioFreeLayoutMode");
            this.radioFreeLayoutMode.Name = "radioFreeLayoutMode";
            this.radioFreeLayoutMode.TabStop = true;
            this.radioFreeLayoutMode.UseVisualStyleBackColor = true;
            this.radioFreeLayoutMode.CheckedChanged += new System.EventHandler(this.HLayoutModeChanged);
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.trackRepelDistance);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.trackChildrenSpacing);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.trackFirstLevelSpacing);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // trackRepelDistance
            // 
            resources.ApplyResources(this.trackRepelDistance, "trackRepelDistance");
            this.trackRepelDistance.Maximum = new decimal(new int[] {
            55,
            0,
            0,
            0});
            this.trackRepelDistance.MaxMarkers = 11;
            this.trackRepelDistance.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.trackRepelDistance.Name = "trackRepelDistance";
            this.trackRepelDistance.Precision = 0;
            this.trackRepelDistance.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.trackRepelDistance.ValueChanged += new System.EventHandler(this.HRepelDistanceChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // trackChildrenSpacing
            // 
            resources.ApplyResources(this.trackChildrenSpacing, "trackChildrenSpacing");
            this.trackChildrenSpacing.Maximum = new decimal(new int[] {
            135,
            0,
            0,
            0});
            this.trackChildrenSpacing.MaxMarkers = 11;
            this.trackChildrenSpacing.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.trackChildrenSpacing.Name = "trackChildrenSpacing";
            this.trackChildrenSpacing.Precision = 0;
            this.trackChildrenSpacing.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.trackChildrenSpacing.ValueChanged += new System.EventHandler(this.HChildrenSpacingChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // trackFirstLevelSpacing
            // 
            resources.ApplyResources(this.trackFirstLevelSpacing, "trackFirstLevelSpacing");
            this.trackFirstLevelSpacing.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.trackFirstLevelSpacing.MaxMarkers = 11;
            this.trackFirstLevelSpacing.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.trackFirstLevelSpacing.Name = "trackFirstLevelSpacing";
            this.trackFirstLevelSpacing.Precision = 0;
            this.trackFirstLevelSpacing.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.trackFirstLevelSpacing.ValueChanged += new System.EventHandler(this.HFirstLevelSpacingChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // LayoutPreference
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(265, 394);
            this.Name = "LayoutPreference";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkConstrainTextWidth;
        private System.Windows.Forms.CheckBox checkSnapLines;
        private System.Windows.Forms.RadioButton radioAssistedLayoutMode;
        private System.Windows.Forms.RadioButton radioControlledLayoutMode;
        private System.Windows.Forms.RadioButton radioFreeLayoutMode;
        private System.Windows.Forms.GroupBox groupBox4;
        private MineTro.GUI.TrackText trackMaxTextWidth;
        private System.Windows.Forms.Label label1;
        private MineTro.GUI.TrackText trackFirstLevelSpacing;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private MineTro.GUI.TrackText trackChildrenSpacing;
        private System.Windows.Forms.Label label6;
        private MineTro.GUI.TrackText trackRepelDistance;

    }
}
