namespace SyvoRa.Panels
{
	partial class LinkLineArrows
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
			if (disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkLineArrows));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panelArrowEnd = new System.Windows.Forms.Panel();
			this.trackEndArrowWidth = new ZendeRel.Controls.ThinTrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.trackEndArrowLength = new ZendeRel.Controls.ThinTrackBar();
			this.label5 = new System.Windows.Forms.Label();
			this.checkArrowAtEnd = new System.Windows.Forms.CheckBox();
			this.panelArrowStart = new System.Windows.Forms.Panel();
			this.trackStartArrowWidth = new ZendeRel.Controls.ThinTrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.trackStartArrowLength = new ZendeRel.Controls.ThinTrackBar();
			this.label2 = new System.Windows.Forms.Label();
			this.checkArrowAtStart = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.panelArrowEnd.SuspendLayout();
			this.panelArrowStart.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.panelArrowEnd);
			this.groupBox1.Controls.Add(this.checkArrowAtEnd);
			this.groupBox1.Controls.Add(this.panelArrowStart);
			this.groupBox1.Controls.Add(this.checkArrowAtStart);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// panelArrowEnd
			// 
			resources.ApplyResources(this.panelArrowEnd, "panelArrowEnd");
			this.panelArrowEnd.Controls.Add(this.trackEndArrowWidth);
			this.panelArrowEnd.Controls.Add(this.label4);
			this.panelArrowEnd.Controls.Add(this.trackEndArrowLength);
			this.panelArrowEnd.Controls.Add(this.label5);
			this.panelArrowEnd.Name = "panelArrowEnd";
			// 
			// trackEndArrowWidth
			// 
			resources.ApplyResources(this.trackEndArrowWidth, "trackEndArrowWidth");
			this.trackEndArrowWidth.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackEndArrowWidth.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndArrowWidth.DecimalPrecision = 0;
			this.trackEndArrowWidth.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndArrowWidth.Maximum = 44;
			this.trackEndArrowWidth.MaxMarkers = 11;
			this.trackEndArrowWidth.Minimum = 4;
			this.trackEndArrowWidth.Name = "trackEndArrowWidth";
			this.trackEndArrowWidth.Value = 4;
			this.trackEndArrowWidth.Vertical = false;
			this.trackEndArrowWidth.ValueChanged += new System.EventHandler(this.trackEndArrowWidth_ValueChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// trackEndArrowLength
			// 
			resources.ApplyResources(this.trackEndArrowLength, "trackEndArrowLength");
			this.trackEndArrowLength.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackEndArrowLength.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndArrowLength.DecimalPrecision = 0;
			this.trackEndArrowLength.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndArrowLength.Maximum = 44;
			this.trackEndArrowLength.MaxMarkers = 11;
			this.trackEndArrowLength.Minimum = 4;
			this.trackEndArrowLength.Name = "trackEndArrowLength";
			this.trackEndArrowLength.Value = 4;
			this.trackEndArrowLength.Vertical = false;
			this.trackEndArrowLength.ValueChanged += new System.EventHandler(this.trackEndArrowLength_ValueChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// checkArrowAtEnd
			// 
			resources.ApplyResources(this.checkArrowAtEnd, "checkArrowAtEnd");
			this.checkArrowAtEnd.Name = "checkArrowAtEnd";
			this.checkArrowAtEnd.UseVisualStyleBackColor = true;
			this.checkArrowAtEnd.CheckedChanged += new System.EventHandler(this.checkArrowAtEnd_CheckedChanged);
			// 
			// panelArrowStart
			// 
			resources.ApplyResources(this.panelArrowStart, "panelArrowStart");
			this.panelArrowStart.Controls.Add(this.trackStartArrowWidth);
			this.panelArrowStart.Controls.Add(this.label3);
			this.panelArrowStart.Controls.Add(this.trackStartArrowLength);
			this.panelArrowStart.Controls.Add(this.label2);
			this.panelArrowStart.Name = "panelArrowStart";
			// 
			// trackStartArrowWidth
			// 
			resources.ApplyResources(this.trackStartArrowWidth, "trackStartArrowWidth");
			this.trackStartArrowWidth.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackStartArrowWidth.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartArrowWidth.DecimalPrecision = 0;
			this.trackStartArrowWidth.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartArrowWidth.Maximum = 44;
			this.trackStartArrowWidth.MaxMarkers = 11;
			this.trackStartArrowWidth.Minimum = 4;
			this.trackStartArrowWidth.Name = "trackStartArrowWidth";
			this.trackStartArrowWidth.Value = 4;
			this.trackStartArrowWidth.Vertical = false;
			this.trackStartArrowWidth.ValueChanged += new System.EventHandler(this.trackStartArrowWidth_ValueChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// trackStartArrowLength
			// 
			resources.ApplyResources(this.trackStartArrowLength, "trackStartArrowLength");
			this.trackStartArrowLength.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackStartArrowLength.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartArrowLength.DecimalPrecision = 0;
			this.trackStartArrowLength.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartArrowLength.Maximum = 44;
			this.trackStartArrowLength.MaxMarkers = 11;
			this.trackStartArrowLength.Minimum = 4;
			this.trackStartArrowLength.Name = "trackStartArrowLength";
			this.trackStartArrowLength.Value = 4;
			this.trackStartArrowLength.Vertical = false;
			this.trackStartArrowLength.ValueChanged += new System.EventHandler(this.trackStartArrowLength_ValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// checkArrowAtStart
			// 
			resources.ApplyResources(this.checkArrowAtStart, "checkArrowAtStart");
			this.checkArrowAtStart.Name = "checkArrowAtStart";
			this.checkArrowAtStart.UseVisualStyleBackColor = true;
			this.checkArrowAtStart.CheckedChanged += new System.EventHandler(this.checkArrowAtStart_CheckedChanged);
			// 
			// LinkLineArrows
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupBox1);
			this.Name = "LinkLineArrows";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panelArrowEnd.ResumeLayout(false);
			this.panelArrowEnd.PerformLayout();
			this.panelArrowStart.ResumeLayout(false);
			this.panelArrowStart.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkArrowAtStart;
		private ZendeRel.Controls.ThinTrackBar trackStartArrowLength;
		private System.Windows.Forms.Panel panelArrowEnd;
		private ZendeRel.Controls.ThinTrackBar trackEndArrowWidth;
		private System.Windows.Forms.Label label4;
		private ZendeRel.Controls.ThinTrackBar trackEndArrowLength;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox checkArrowAtEnd;
		private System.Windows.Forms.Panel panelArrowStart;
		private ZendeRel.Controls.ThinTrackBar trackStartArrowWidth;
		private System.Windows.Forms.Label label3;
	}
}
