/*
 * A preferences page that mirrors the link-line settings kept in NMPreferences: the colour mode,
 * the defined colour, the line width, and whether an arrow is drawn at each end, with its length
 * and width. Setup copies every stored value into the controls while ignoreChanges is raised, so
 * the change events those assignments fire are not written back. After that, each control's
 * handler writes its own value straight to NMPreferences. Until Setup runs, the controls show the
 * designer defaults.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using MineTro.Datas;
using MineTro.GUI;
using ZendeRel.Controls;

namespace SyvoRa.Preference {
	public class LinkLinesPreference: UserControl, IPreferencePanel {
		System.ComponentModel.IContainer components;
		GroupBox groupBox1;
		ThinTrackBar trackLineWidth;
		Label label1;
		RadioButton radioEndBranchColor;
		RadioButton radioDefinedColor;
		RadioButton radioStartBranchColor;
		ColorWell colorWellDefinedColor;
		GroupBox groupBox2;
		ThinTrackBar trackStartWidth;
		ThinTrackBar trackStartLength;
		Label label3;
		Label label2;
		CheckBox checkArrowStart;
		ThinTrackBar trackEndWidth;
		ThinTrackBar trackEndLength;
		Label label4;
		Label label5;
		CheckBox checkArrowEnd;
		/// <summary>
		/// True only while Setup is filling the controls; every handler returns early while it is
		/// set.
		/// </summary>
		bool ignoreChanges;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Track ranges set here bound what can be stored: 1 to 10 for line width and 4 to 44 for
		/// arrow length and width, all in whole steps.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkLinesPreference));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.colorWellDefinedColor = new ZendeRel.Controls.ColorWell();
			this.trackLineWidth = new ZendeRel.Controls.ThinTrackBar();
			this.label1 = new System.Windows.Forms.Label();
			this.radioEndBranchColor = new System.Windows.Forms.RadioButton();
			this.radioDefinedColor = new System.Windows.Forms.RadioButton();
			this.radioStartBranchColor = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.trackEndWidth = new ZendeRel.Controls.ThinTrackBar();
			this.trackEndLength = new ZendeRel.Controls.ThinTrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.checkArrowEnd = new System.Windows.Forms.CheckBox();
			this.trackStartWidth = new ZendeRel.Controls.ThinTrackBar();
			this.trackStartLength = new ZendeRel.Controls.ThinTrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.checkArrowStart = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.colorWellDefinedColor);
			this.groupBox1.Controls.Add(this.trackLineWidth);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.radioEndBranchColor);
			this.groupBox1.Controls.Add(this.radioDefinedColor);
			this.groupBox1.Controls.Add(this.radioStartBranchColor);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// colorWellDefinedColor
			// 
			resources.ApplyResources(this.colorWellDefinedColor, "colorWellDefinedColor");
			this.colorWellDefinedColor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellDefinedColor.Name = "colorWellDefinedColor";
			this.colorWellDefinedColor.WellColor = System.Drawing.Color.White;
			this.colorWellDefinedColor.WellColorChanged += new System.EventHandler(this.HLineColorChanged);
			// 
			// trackLineWidth
			// 
			resources.ApplyResources(this.trackLineWidth, "trackLineWidth");
			this.trackLineWidth.DecimalMaximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.trackLineWidth.DecimalMinimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trackLineWidth.DecimalPrecision = 0;
			this.trackLineWidth.DecimalValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trackLineWidth.MaxMarkers = 11;
			this.trackLineWidth.Minimum = 1;
			this.trackLineWidth.Name = "trackLineWidth";
			this.trackLineWidth.Value = 1;
			this.trackLineWidth.Vertical = false;
			this.trackLineWidth.ValueChanged += new System.EventHandler(this.HLineWidthChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// radioEndBranchColor
			// 
			resources.ApplyResources(this.radioEndBranchColor, "radioEndBranchColor");
			this.radioEndBranchColor.Name = "radioEndBranchColor";
			this.radioEndBranchColor.TabStop = true;
			this.radioEndBranchColor.UseVisualStyleBackColor = true;
			this.radioEndBranchColor.CheckedChanged += new System.EventHandler(this.HLineChanged);
			// 
			// radioDefinedColor
			// 
			resources.ApplyResources(this.radioDefinedColor, "radioDefinedColor");
			this.radioDefinedColor.Name = "radioDefinedColor";
			this.radioDefinedColor.TabStop = true;
			this.radioDefinedColor.UseVisualStyleBackColor = true;
			this.radioDefinedColor.CheckedChanged += new System.EventHandler(this.HLineChanged);
			// 
			// radioStartBranchColor
			// 
			resources.ApplyResources(this.radioStartBranchColor, "radioStartBranchColor");
			this.radioStartBranchColor.Name = "radioStartBranchColor";
			this.radioStartBranchColor.TabStop = true;
			this.radioStartBranchColor.UseVisualStyleBackColor = true;
			this.radioStartBranchColor.CheckedChanged += new System.EventHandler(this.HLineChanged);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.trackEndWidth);
			this.groupBox2.Controls.Add(this.trackEndLength);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.checkArrowEnd);
			this.groupBox2.Controls.Add(this.trackStartWidth);
			this.groupBox2.Controls.Add(this.trackStartLength);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.checkArrowStart);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// trackEndWidth
			// 
			resources.ApplyResources(this.trackEndWidth, "trackEndWidth");
			this.trackEndWidth.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackEndWidth.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndWidth.DecimalPrecision = 0;
			this.trackEndWidth.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndWidth.Maximum = 44;
			this.trackEndWidth.MaxMarkers = 11;
			this.trackEndWidth.Minimum = 4;
			this.trackEndWidth.Name = "trackEndWidth";
			this.trackEndWidth.Value = 4;
			this.trackEndWidth.Vertical = false;
			this.trackEndWidth.ValueChanged += new System.EventHandler(this.HEndWidthChanged);
			// 
			// trackEndLength
			// 
			resources.ApplyResources(this.trackEndLength, "trackEndLength");
			this.trackEndLength.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackEndLength.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndLength.DecimalPrecision = 0;
			this.trackEndLength.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackEndLength.Maximum = 44;
			this.trackEndLength.MaxMarkers = 11;
			this.trackEndLength.Minimum = 4;
			this.trackEndLength.Name = "trackEndLength";
			this.trackEndLength.Value = 4;
			this.trackEndLength.Vertical = false;
			this.trackEndLength.ValueChanged += new System.EventHandler(this.HEndLengthChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// checkArrowEnd
			// 
			resources.ApplyResources(this.checkArrowEnd, "checkArrowEnd");
			this.checkArrowEnd.Name = "checkArrowEnd";
			this.checkArrowEnd.UseVisualStyleBackColor = true;
			this.checkArrowEnd.CheckedChanged += new System.EventHandler(this.HArrowEndChanged);
			// 
			// trackStartWidth
			// 
			resources.ApplyResources(this.trackStartWidth, "trackStartWidth");
			this.trackStartWidth.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackStartWidth.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartWidth.DecimalPrecision = 0;
			this.trackStartWidth.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartWidth.Maximum = 44;
			this.trackStartWidth.MaxMarkers = 11;
			this.trackStartWidth.Minimum = 4;
			this.trackStartWidth.Name = "trackStartWidth";
			this.trackStartWidth.Value = 4;
			this.trackStartWidth.Vertical = false;
			this.trackStartWidth.ValueChanged += new System.EventHandler(this.HStartWidthChanged);
			// 
			// trackStartLength
			// 
			resources.ApplyResources(this.trackStartLength, "trackStartLength");
			this.trackStartLength.DecimalMaximum = new decimal(new int[] {
            44,
            0,
            0,
            0});
			this.trackStartLength.DecimalMinimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartLength.DecimalPrecision = 0;
			this.trackStartLength.DecimalValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.trackStartLength.Maximum = 44;
			this.trackStartLength.MaxMarkers = 11;
			this.trackStartLength.Minimum = 4;
			this.trackStartLength.Name = "trackStartLength";
			this.trackStartLength.Value = 4;
			this.trackStartLength.Vertical = false;
			this.trackStartLength.ValueChanged += new System.EventHandler(this.HStartLengthChanged);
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
			// checkArrowStart
			// 
			resources.ApplyResources(this.checkArrowStart, "checkArrowStart");
			this.checkArrowStart.Name = "checkArrowStart";
			this.checkArrowStart.UseVisualStyleBackColor = true;
			this.checkArrowStart.CheckedChanged += new System.EventHandler(this.HArrowStartChanged);
			// 
			// LinkLinesPreference
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.MinimumSize = new System.Drawing.Size(204, 312);
			this.Name = "LinkLinesPreference";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public LinkLinesPreference() {
			InitializeComponent();
		}

		public void Setup() {
			ignoreChanges = true;
			try {
				// The mode numbers are 0 for start-branch colour, 1 for end-branch colour and 2
				// for the defined colour; HLineChanged must use the same mapping. Any unknown
				// value selects start-branch colour.
				switch (NMPreferences.cls_LinkColorMode()) {
					case 0:
					default:
						radioStartBranchColor.Checked = true;
						break;
					case 1:
						radioEndBranchColor.Checked = true;
						break;
					case 2:
						radioDefinedColor.Checked = true;
						break;
				}
				colorWellDefinedColor.WellColor = NMPreferences.cls_LinkLineColor();
				trackLineWidth.Value = (int)NMPreferences.cls_LinkLineWidth();
				checkArrowStart.Checked = NMPreferences.cls_LinkStartArrowStyle() != 0;
				checkArrowEnd.Checked = NMPreferences.cls_LinkEndArrowStyle() != 0;
				trackStartLength.Value = (int)NMPreferences.cls_LinkStartArrowLength();
				trackStartWidth.Value = (int)NMPreferences.cls_LinkStartArrowWidth();
				trackEndLength.Value = (int)NMPreferences.cls_LinkEndArrowLength();
				trackEndWidth.Value = (int)NMPreferences.cls_LinkEndArrowWidth();
			}
			finally { ignoreChanges = false; }
		}

		/// <summary>
		/// Wired to all three radio buttons, so one click can raise it more than once; each call
		/// writes whichever radio is checked at that moment.
		/// </summary>
		void HLineChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			if (radioStartBranchColor.Checked) {
				NMPreferences.cls_SetLinkColorMode(0);
			} else if (radioEndBranchColor.Checked) {
				NMPreferences.cls_SetLinkColorMode(1);
			} else if (radioDefinedColor.Checked) {
				NMPreferences.cls_SetLinkColorMode(2);
			}
		}

		void HLineColorChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkLineColor(colorWellDefinedColor.WellColor);
		}

		void HLineWidthChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkLineWidth(trackLineWidth.Value);
		}

		void HArrowStartChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			// Stored as 1 or 0, while Setup treats any nonzero style as checked.
			NMPreferences.cls_SetLinkStartArrowStyle(checkArrowStart.Checked ? 1 : 0);
		}

		void HArrowEndChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkEndArrowStyle(checkArrowEnd.Checked ? 1 : 0);
		}

		void HStartLengthChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkStartArrowLength(trackStartLength.Value);
		}

		void HStartWidthChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkStartArrowWidth(trackStartWidth.Value);
		}

		void HEndLengthChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkEndArrowLength(trackEndLength.Value);
		}

		void HEndWidthChanged(object sender, EventArgs e) {
			if (ignoreChanges) return;
			NMPreferences.cls_SetLinkEndArrowWidth(trackEndWidth.Value);
		}

	}
}
