namespace SyvoRa.Panels
{
	partial class BranchHyperlinkPanel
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
			this.hyperlinkSettingsControl1 = new MineTro.GUI.HyperlinkSettingsControl();
			this.SuspendLayout();
			//
			// hyperlinkSettingsControl1
			//
			this.hyperlinkSettingsControl1.AutoSize = true;
			this.hyperlinkSettingsControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.hyperlinkSettingsControl1.Location = new System.Drawing.Point(3, 2);
			this.hyperlinkSettingsControl1.Margin = new System.Windows.Forms.Padding(5);
			this.hyperlinkSettingsControl1.Name = "hyperlinkSettingsControl1";
			this.hyperlinkSettingsControl1.Size = new System.Drawing.Size(492, 344);
			this.hyperlinkSettingsControl1.TabIndex = 0;
			//
			// BranchHyperlinkPanel
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.hyperlinkSettingsControl1);
			this.Name = "BranchHyperlinkPanel";
			this.Size = new System.Drawing.Size(500, 351);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private MineTro.GUI.HyperlinkSettingsControl hyperlinkSettingsControl1;
	}
}
