namespace SyvoRa.Panels
{
    partial class DocumentCanvasSettingsPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentCanvasSettingsPanel));
            this.canvasSettingsControl = new SyvoRa.Panels.CanvasSettingsControl();
            this.SuspendLayout();
            // 
            // canvasSettingsControl
            // 
            resources.ApplyResources(this.canvasSettingsControl, "canvasSettingsControl");
            this.canvasSettingsControl.CanvasBackgroundImage = null;
            this.canvasSettingsControl.CanvasColor = System.Drawing.Color.Empty;
            this.canvasSettingsControl.ImageHeight = 0F;
            this.canvasSettingsControl.ImageOpacity = 0F;
            this.canvasSettingsControl.ImageWidth = 0F;
            this.canvasSettingsControl.ImageXOffset = 0F;
            this.canvasSettingsControl.ImageYOffset = 0F;
            this.canvasSettingsControl.KeepAspectRatio = true;
            this.canvasSettingsControl.Name = "canvasSettingsControl";
            this.canvasSettingsControl.TileMode = SyvoRa.Panels.TileModes.InCenterTile;
            //
            // DocumentCanvasSettingsPanel
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.canvasSettingsControl);
            this.Name = "DocumentCanvasSettingsPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SyvoRa.Panels.CanvasSettingsControl canvasSettingsControl;



    }
}
