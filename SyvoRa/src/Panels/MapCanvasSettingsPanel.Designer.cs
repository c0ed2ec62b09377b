namespace SyvoRa.Panels
{
	partial class MapCanvasSettingsPanel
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapCanvasSettingsPanel));
			this.checkBoxUseDocumentSetting = new System.Windows.Forms.CheckBox();
			this.canvasSettingsControl1 = new SyvoRa.Panels.CanvasSettingsControl();
			this.SuspendLayout();
			//
			// checkBoxUseDocumentSetting
			//
			resources.ApplyResources(this.checkBoxUseDocumentSetting, "checkBoxUseDocumentSetting");
			this.checkBoxUseDocumentSetting.Checked = true;
			this.checkBoxUseDocumentSetting.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUseDocumentSetting.Name = "checkBoxUseDocumentSetting";
			this.checkBoxUseDocumentSetting.UseVisualStyleBackColor = true;
			this.checkBoxUseDocumentSetting.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSetting_CheckedChanged);
			//
			// canvasSettingsControl1
			//
			resources.ApplyResources(this.canvasSettingsControl1, "canvasSettingsControl1");
			this.canvasSettingsControl1.CanvasBackgroundImage = null;
			this.canvasSettingsControl1.CanvasColor = System.Drawing.Color.Empty;
			this.canvasSettingsControl1.ImageHeight = 0F;
			this.canvasSettingsControl1.ImageOpacity = 0F;
			this.canvasSettingsControl1.ImageWidth = 0F;
			this.canvasSettingsControl1.ImageXOffset = 0F;
			this.canvasSettingsControl1.ImageYOffset = 0F;
			this.canvasSettingsControl1.KeepAspectRatio = true;
			this.canvasSettingsControl1.Name = "canvasSettingsControl1";
			this.canvasSettingsControl1.TileMode = SyvoRa.Panels.TileModes.InCenterTile;
			//
			// MapCanvasSettingsPanel
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.canvasSettingsControl1);
			this.Controls.Add(this.checkBoxUseDocumentSetting);
			this.Name = "MapCanvasSettingsPanel";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox checkBoxUseDocumentSetting;
		private CanvasSettingsControl canvasSettingsControl1;
	}
}
