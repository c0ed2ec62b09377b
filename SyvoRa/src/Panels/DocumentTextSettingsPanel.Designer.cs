namespace SyvoRa.Panels
{
    partial class DocumentTextSettingsPanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTextSettingsPanel));
            this.checkBoxConstrainTextMaximumWidth = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.trackTextMaximumTextWidth = new MineTro.GUI.TrackText();
            this.SuspendLayout();
            // 
            // checkBoxConstrainTextMaximumWidth
            // 
            resources.ApplyResources(this.checkBoxConstrainTextMaximumWidth, "checkBoxConstrainTextMaximumWidth");
            this.checkBoxConstrainTextMaximumWidth.Name = "checkBoxConstrainTextMaximumWidth";
            this.checkBoxConstrainTextMaximumWidth.UseVisualStyleBackColor = true;
            this.checkBoxConstrainTextMaximumWidth.CheckedChanged += new System.EventHandler(this.checkBoxConstrainTextMaximumWidth_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // trackTextMaximumTextWidth
            // 
            resources.ApplyResources(this.trackTextMaximumTextWidth, "trackTextMaximumTextWidth");
            this.trackTextMaximumTextWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.trackTextMaximumTextWidth.MaxMarkers = 5;
            this.trackTextMaximumTextWidth.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.trackTextMaximumTextWidth.Name = "trackTextMaximumTextWidth";
            this.trackTextMaximumTextWidth.Precision = 0;
            this.trackTextMaximumTextWidth.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.trackTextMaximumTextWidth.ValueChanged += new System.EventHandler(this.trackTextMaximumTextWidth_ValueChanged);
            // 
            // DocumentTextSettingsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkBoxConstrainTextMaximumWidth);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.trackTextMaximumTextWidth);
            this.Name = "DocumentTextSettingsPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxConstrainTextMaximumWidth;
        private System.Windows.Forms.Label label1;
        private MineTro.GUI.TrackText trackTextMaximumTextWidth;

    }
}
