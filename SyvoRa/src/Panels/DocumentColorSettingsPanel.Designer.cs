namespace SyvoRa.Panels
{
	partial class DocumentColorSettingsPanel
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentColorSettingsPanel));
			this.radioButtonSpecifiedColors = new System.Windows.Forms.RadioButton();
			this.radioButtonRainbowColors = new System.Windows.Forms.RadioButton();
			this.trackTextRainbowSaturation = new MineTro.GUI.TrackText();
			this.rainbowSlider = new MineTro.GUI.RainbowSlider();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.colorWellLineColor = new ZendeRel.Controls.ColorWell();
			this.colorWellFillColor = new ZendeRel.Controls.ColorWell();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// radioButtonSpecifiedColors
			//
			resources.ApplyResources(this.radioButtonSpecifiedColors, "radioButtonSpecifiedColors");
			this.radioButtonSpecifiedColors.Name = "radioButtonSpecifiedColors";
			this.radioButtonSpecifiedColors.TabStop = true;
			this.radioButtonSpecifiedColors.UseVisualStyleBackColor = true;
			this.radioButtonSpecifiedColors.CheckedChanged += new System.EventHandler(this.radioButtonSpecifiedColors_CheckedChanged);
			//
			// radioButtonRainbowColors
			//
			resources.ApplyResources(this.radioButtonRainbowColors, "radioButtonRainbowColors");
			this.radioButtonRainbowColors.Name = "radioButtonRainbowColors";
			this.radioButtonRainbowColors.TabStop = true;
			this.radioButtonRainbowColors.UseVisualStyleBackColor = true;
			this.radioButtonRainbowColors.CheckedChanged += new System.EventHandler(this.radioButtonSpecifiedColors_CheckedChanged);
			//
			// trackTextRainbowSaturation
			//
			resources.ApplyResources(this.trackTextRainbowSaturation, "trackTextRainbowSaturation");
			this.trackTextRainbowSaturation.Maximum = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.trackTextRainbowSaturation.MaxMarkers = 8;
			this.trackTextRainbowSaturation.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.trackTextRainbowSaturation.Name = "trackTextRainbowSaturation";
			this.trackTextRainbowSaturation.Precision = 0;
			this.trackTextRainbowSaturation.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.trackTextRainbowSaturation.ValueChanged += new System.EventHandler(this.trackTextRainbowSaturation_ValueChanged);
			//
			// rainbowSlider
			//
			this.rainbowSlider.Angle = 0;
			this.rainbowSlider.DegreeAngle = 0;
			resources.ApplyResources(this.rainbowSlider, "rainbowSlider");
			this.rainbowSlider.Name = "rainbowSlider";
			this.rainbowSlider.AngleChanged += new System.EventHandler(this.rainbowSlider_AngleChanged);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.colorWellLineColor);
			this.groupBox1.Controls.Add(this.colorWellFillColor);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			// label3
			//
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// colorWellLineColor
			//
			resources.ApplyResources(this.colorWellLineColor, "colorWellLineColor");
			this.colorWellLineColor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellLineColor.Name = "colorWellLineColor";
			this.colorWellLineColor.WellColor = System.Drawing.Color.White;
			this.colorWellLineColor.WellColorChanged += new System.EventHandler(this.colorWellLineColor_WellColorChanged);
			//
			// colorWellFillColor
			//
			resources.ApplyResources(this.colorWellFillColor, "colorWellFillColor");
			this.colorWellFillColor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellFillColor.Name = "colorWellFillColor";
			this.colorWellFillColor.WellColor = System.Drawing.Color.White;
			this.colorWellFillColor.WellColorChanged += new System.EventHandler(this.colorWellFillColor_WellColorChanged);
			//
			// DocumentColorSettingsPanel
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.trackTextRainbowSaturation);
			this.Controls.Add(this.radioButtonRainbowColors);
			this.Controls.Add(this.radioButtonSpecifiedColors);
			this.Controls.Add(this.rainbowSlider);
			this.Name = "DocumentColorSettingsPanel";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton radioButtonSpecifiedColors;
		private System.Windows.Forms.RadioButton radioButtonRainbowColors;
		private MineTro.GUI.TrackText trackTextRainbowSaturation;
		private MineTro.GUI.RainbowSlider rainbowSlider;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private ZendeRel.Controls.ColorWell colorWellLineColor;
		private ZendeRel.Controls.ColorWell colorWellFillColor;
		private System.Windows.Forms.Label label3;
	}
}
