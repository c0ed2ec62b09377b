using MineTro.Datas;
namespace SyvoRa.Preference
{
    partial class ColorPreference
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
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof (ColorPreference));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.colorWellBackground = new ZendeRel.Controls.ColorWell();
            this.label3 = new System.Windows.Forms.Label();
            this.radioRainbowColor = new System.Windows.Forms.RadioButton();
            this.radioSpecifiedColor = new System.Windows.Forms.RadioButton();
            this.pRainbow = new System.Windows.Forms.GroupBox();
            this.trackRainbowSaturation =
                new ZendeRel.Controls.ThinTrackBar();
            this.rainbowAngle = new MineTro.GUI.RainbowSlider();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.trackLineWidth = new MineTro.GUI.TrackText();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.colorWellStroke = new ZendeRel.Controls.ColorWell();
            this.colorWellFill = new ZendeRel.Controls.ColorWell();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxCustomColor = new System.Windows.Forms.CheckBox();
            this.radioButtonSilver = new System.Windows.Forms.RadioButton();
            this.radioButtonBlack = new System.Windows.Forms.RadioButton();
            this.radioButtonBlue = new System.Windows.Forms.RadioButton();
            this.colorWellEditorColor = new ZendeRel.Controls.ColorWell();
            this.groupBox1.SuspendLayout();
            this.pRainbow.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.colorWellBackground);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.radioRainbowColor);
            this.groupBox1.Controls.Add(this.radioSpecifiedColor);
            this.groupBox1.Controls.Add(this.pRainbow);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // colorWellBackground
            // 
            resources.ApplyResources(this.colorWellBackground, "colorWellBackground");
            this.colorWellBackground.BackgroundImage = null;
            this.colorWellBackground.Font = null;
            this.colorWellBackground.MinimumSize = new System.Drawing.Size(15, 15);
            this.colorWellBackground.Name = "colorWellBackground";
            this.colorWellBackground.WellColor = System.Drawing.Color.White;
            this.colorWellBackground.WellColorChanged += new System.EventHandler(this.HBackColorChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // radioRainbowColor
            // 
            resources.ApplyResources(this.radioRainbowColor, "radioRainbowColor");
            this.radioRainbowColor.BackgroundImage = null;
            this.radioRainbowColor.Font = null;
            this.radioRainbowColor.Name = "radioRainbowColor";
            this.radioRainbowColor.TabStop = true;
            this.radioRainbowColor.UseVisualStyleBackColor = true;
            this.radioRainbowColor.CheckedChanged += new System.EventHandler(this.HColoringModeChanged);
            // 
            // radioSpecifiedColor
            // 
            resources.ApplyResources(this.radioSpecifiedColor, "radioSpecifiedColor");
            this.radioSpecifiedColor.BackgroundImage = null;
            this.radioSpecifiedColor.Font = null;
            this.radioSpecifiedColor.Name = "radioSpecifiedColor";
            this.radioSpecifiedColor.TabStop = true;
            this.radioSpecifiedColor.UseVisualStyleBackColor = true;
            this.radioSpecifiedColor.CheckedChanged += new System.EventHandler(this.HColoringModeChanged);
            // 
            // pRainbow
            // 
            resources.ApplyResources(this.pRainbow, "pRainbow");
            this.pRainbow.BackgroundImage = null;
            this.pRainbow.Controls.Add(this.trackRainbowSaturation);
            this.pRainbow.Controls.Add(this.rainbowAngle);
            this.pRainbow.Font = null;
            this.pRainbow.Name = "pRainbow";
            this.pRainbow.TabStop = false;
            // 
            // trackRainbowSaturation
            // 
            resources.ApplyResources(this.trackRainbowSaturation,
                                     "trackRainbowSaturation");
            this.trackRainbowSaturation.BackgroundImage = null;
            this.trackRainbowSaturation.DecimalMaximum = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            this.trackRainbowSaturation.DecimalMinimum = new decimal(new int[] {
            20,
            0,
            0,
            131072});
            this.trackRainbowSaturation.DecimalPrecision = 2;
            this.trackRainbowSaturation.DecimalValue = new decimal(new int[] {
            50,
            0,
            0,
            131072});
            this.trackRainbowSaturation.Font = null;
            this.trackRainbowSaturation.Maximum = 100;
            this.trackRainbowSaturation.MaxMarkers = 9;
            this.trackRainbowSaturation.Minimum = 20;
            this.trackRainbowSaturation.Name = "trackRainbowSaturation";
            this.trackRainbowSaturation.Value = 50;
            this.trackRainbowSaturation.Vertical = false;
            this.trackRainbowSaturation.ValueChanged +=
                new System.EventHandler(this.HTrackSaturationChanged);
            // 
            // rainbowAngle
            // 
            resources.ApplyResources(this.rainbowAngle, "rainbowAngle");
            this.rainbowAngle.Angle = 0D;
            this.rainbowAngle.BackgroundImage = null;
            this.rainbowAngle.DegreeAngle = 0;
            this.rainbowAngle.Font = null;
            this.rainbowAngle.Name = "rainbowAngle";
            this.rainbowAngle.AngleChanged +=
                new System.EventHandler(this.HRainbowAngleChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.trackLineWidth);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.colorWellStroke);
            this.groupBox2.Controls.Add(this.colorWellFill);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // trackLineWidth
            // 
            resources.ApplyResources(this.trackLineWidth, "trackLineWidth");
            this.trackLineWidth.BackgroundImage = null;
            this.trackLineWidth.Font = null;
            this.trackLineWidth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.trackLineWidth.MaxMarkers = 11;
            this.trackLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.trackLineWidth.Name = "trackLineWidth";
            this.trackLineWidth.Precision = 0;
            this.trackLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.trackLineWidth.ValueChanged +=
                new System.EventHandler(this.HStrokeWidthChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // colorWellStroke
            // 
            resources.ApplyResources(this.colorWellStroke, "colorWellStroke");
            this.colorWellStroke.BackgroundImage = null;
            this.colorWellStroke.Font = null;
            this.colorWellStroke.MinimumSize = new System.Drawing.Size(15, 15);
            this.colorWellStroke.Name = "colorWellStroke";
            this.colorWellStroke.WellColor = System.Drawing.Color.White;
            this.colorWellStroke.WellColorChanged +=
                new System.EventHandler(this.HStrokeColorChanged);
            // 
            // colorWellFill
            // 
            resources.ApplyResources(this.colorWellFill, "colorWellFill");
            this.colorWellFill.BackgroundImage = null;
            this.colorWellFill.Font = null;
            this.colorWellFill.MinimumSize = new System.Drawing.Size(15, 15);
            this.colorWellFill.Name = "colorWellFill";
            this.colorWellFill.WellColor = System.Drawing.Color.White;
            this.colorWellFill.WellColorChanged +=
                new System.EventHandler(this.HFillColorChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.checkBoxCustomColor);
            this.groupBox3.Controls.Add(this.radioButtonSilver);
            this.groupBox3.Controls.Add(this.radioButtonBlack);
            this.groupBox3.Controls.Add(this.radioButtonBlue);
            this.groupBox3.Controls.Add(this.colorWellEditorColor);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // checkBoxCustomColor
            // 
            resources.ApplyResources(this.checkBoxCustomColor, "checkBoxCustomColor");
            this.checkBoxCustomColor.BackgroundImage = null;
            this.checkBoxCustomColor.Font = null;
            this.checkBoxCustomColor.Name = "checkBoxCustomColor";
            this.checkBoxCustomColor.UseVisualStyleBackColor = true;
            this.checkBoxCustomColor.CheckedChanged +=
                new System.EventHandler(this.checkBoxCustomColor_CheckedChanged);
            // 
            // radioButtonSilver
            // 
            resources.ApplyResources(this.radioButtonSilver, "radioButtonSilver");
            this.radioButtonSilver.BackgroundImage = null;
            this.radioButtonSilver.Font = null;
            this.radioButtonSilver.Name = "radioButtonSilver";
            this.radioButtonSilver.UseVisualStyleBackColor = true;
            this.radioButtonSilver.CheckedChanged +=
                new System.EventHandler(this.radioButtonBlack_CheckedChanged);
            // 
            // radioButtonBlack
            // 
            resources.ApplyResources(this.radioButtonBlack, "radioButtonBlack");
            this.radioButtonBlack.BackgroundImage = null;
            this.radioButtonBlack.Font = null;
            this.radioButtonBlack.Name = "radioButtonBlack";
            this.radioButtonBlack.UseVisualStyleBackColor = true;
            this.radioButtonBlack.CheckedChanged +=
                new System.EventHandler(this.radioButtonBlack_CheckedChanged);
            // 
            // radioButtonBlue
            // 
            resources.ApplyResources(this.radioButtonBlue, "radioButtonBlue");
            this.radioButtonBlue.BackgroundImage = null;
            this.radioButtonBlue.Checked = true;
            this.radioButtonBlue.Font = null;
            this.radioButtonBlue.Name = "radioButtonBlue";
            this.radioButtonBlue.TabStop = true;
            this.radioButtonBlue.UseVisualStyleBackColor = true;
            this.radioButtonBlue.CheckedChanged +=
                new System.EventHandler(this.radioButtonBlack_CheckedChanged);
            // 
            // colorWellEditorColor
            // 
            resources.ApplyResources(this.colorWellEditorColor,
                                     "colorWellEditorColor");
            this.colorWellEditorColor.BackgroundImage = null;
            this.colorWellEditorColor.Font = null;
            this.colorWellEditorColor.MinimumSize = new System.Drawing.Size(15, 15);
            this.colorWellEditorColor.Name = "colorWellEditorColor";
            this.colorWellEditorColor.WellColor = System.Drawing.Color.White;
            this.colorWellEditorColor.WellColorChanged +=
                new System.EventHandler(this.colorWellEditorColor_WellColorChanged);
            // 
            // ColorPreference
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.MinimumSize = new System.Drawing.Size(281, 286);
            this.Name = "ColorPreference";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pRainbow.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private MineTro.GUI.RainbowSlider rainbowAngle;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioRainbowColor;
        private System.Windows.Forms.RadioButton radioSpecifiedColor;
        private System.Windows.Forms.GroupBox pRainbow;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private ZendeRel.Controls.ThinTrackBar trackRainbowSaturation;
        private ZendeRel.Controls.ColorWell colorWellBackground;
        private ZendeRel.Controls.ColorWell colorWellStroke;
        private ZendeRel.Controls.ColorWell colorWellFill;
        private MineTro.GUI.TrackText trackLineWidth;
        private System.Windows.Forms.GroupBox groupBox3;
        private ZendeRel.Controls.ColorWell colorWellEditorColor;
        private System.Windows.Forms.RadioButton radioButtonSilver;
        private System.Windows.Forms.RadioButton radioButtonBlack;
        private System.Windows.Forms.RadioButton radioButtonBlue;
        private System.Windows.Forms.CheckBox checkBoxCustomColor;
    }
}
