namespace SyvoRa.Panels
{
    partial class DocumentBoundarySettingsPanel
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.boundarySettingsControl = new BoundarySettingsControl();
            this.SuspendLayout();
            // 
            // boundarySettingsControl
            // 
            this.boundarySettingsControl.AutoSize = true;
            this.boundarySettingsControl.BoundaryMargin = 0F;
            this.boundarySettingsControl.CornerRadius = 0F;
            this.boundarySettingsControl.CornerStyle = MineTro.GUI.BOUNDARY_CORNER.BOUNDARY_CORNER_SQUARE;
            this.boundarySettingsControl.DefaultFillColor = System.Drawing.Color.Empty;
            this.boundarySettingsControl.DefaultLineColor = System.Drawing.Color.Empty;
            this.boundarySettingsControl.DrawFill = false;
            this.boundarySettingsControl.DrawFillCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.boundarySettingsControl.DrawLine = false;
            this.boundarySettingsControl.DrawLineCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.boundarySettingsControl.FillColor = System.Drawing.Color.Empty;
            this.boundarySettingsControl.InheritLineColorCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.boundarySettingsControl.InheritParentsLineColor = false;
            this.boundarySettingsControl.LineColor = System.Drawing.Color.Empty;
            this.boundarySettingsControl.LineWidth = 0F;
            this.boundarySettingsControl.Location = new System.Drawing.Point(-1, -1);
            this.boundarySettingsControl.Name = "boundarySettingsControl";
            this.boundarySettingsControl.Size = new System.Drawing.Size(305, 276);
            this.boundarySettingsControl.TabIndex = 0;
            // 
            // DocumentBoundarySettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.boundarySettingsControl);
            this.Name = "DocumentBoundarySettingsPanel";
            this.Size = new System.Drawing.Size(309, 280);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BoundarySettingsControl boundarySettingsControl;
    }
}
