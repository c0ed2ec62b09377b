/*
 * Loads three display preferences from NMPreferences into this panel's controls and writes the
 * user's changes back. Setup copies the stored branch ordering mode, outline-number flag and
 * branch type into radio buttons and a checkbox. The CheckedChanged handlers wired in
 * InitializeComponent then save each change immediately. The ignoreChanges flag keeps Setup's own
 * control updates from being written back as user edits.
 */
using System;
using System.Windows.Forms;
using MineTro.Datas;
using SyvoRa.Panels;
using MineTro.GUI;

namespace SyvoRa.Preference
{
	public class DisplayPreference : UserControl, IPreferencePanel
	{
		/// <summary>
		/// True only while Setup runs, because each Checked assignment there raises CheckedChanged
		/// and would otherwise re-save the value just read.
		/// </summary>
		bool ignoreChanges = false;
		
		public DisplayPreference()
		{
			InitializeComponent();
		}

		public void Setup()
		{
			// The finally block resets the flag even if reading a preference throws, so later user
			// edits are still saved.
			ignoreChanges = true;
			try
			{
				switch(NMPreferences.cls_BranchOrderingMode())
				{
				// A stored mode outside 1 to 4 shows as mode 1, and nothing is written back while
				// ignoreChanges is set.
				default:
				case 1: radioClockTop.Checked = true; break;
				case 2: radioClockHorizon.Checked = true; break;
				case 3: radioDownRight1st.Checked = true; break;
				case 4: radioDownLeft1st.Checked = true; break;
				}
				checkDisplayOutlineNumber.Checked = NMPreferences.cls_DisplayingOutlineNumbers();
				switch((GRAPHIC_CLASS) NMPreferences.cls_BranchType())
				{
					default:
					case GRAPHIC_CLASS.GRAPHIC_LINE: radioLine.Checked = true; break;
					// A stored GRAPHIC_LABEL has no button of its own, so it shows the rectangle
					// button.
					case GRAPHIC_CLASS.GRAPHIC_LABEL: 
					case GRAPHIC_CLASS.GRAPHIC_RECTANGLE: radioRectangle.Checked = true; break;
					case GRAPHIC_CLASS.GRAPHIC_CIRCLE: radioOval.Checked = true; break;
					case GRAPHIC_CLASS.GRAPHIC_BRANCHLINE: radioFlexiBranch.Checked = true; break;
				}
				
			}
			finally
			{
				ignoreChanges = false;
			}
		}

		private void HBranchOrderingChanged(object sender, EventArgs e)
		{
			if(ignoreChanges)
				return;
			// The numbers 1 to 4 must stay matched to the cases in Setup's switch, or a saved mode
			// will reload as a different button.
			if(radioClockTop.Checked)
				NMPreferences.cls_SetBranchOrderingMode(1);
			else if(radioClockHorizon.Checked)
				NMPreferences.cls_SetBranchOrderingMode(2);
			else if(radioDownRight1st.Checked)
				NMPreferences.cls_SetBranchOrderingMode(3);
			else if(radioDownLeft1st.Checked)
				NMPreferences.cls_SetBranchOrderingMode(4);
		}

		private void HDisplayOutlineChanged(object sender, EventArgs e)
		{
			if(ignoreChanges)
				return;
			NMPreferences.cls_SetDisplayingOutlineNumbers(checkDisplayOutlineNumber.Checked);
		}

		private void HBranchTypeChanged(object sender, EventArgs e)
		{
			if(ignoreChanges)
				return;
			// The enum is stored as an int, and Setup casts it back to GRAPHIC_CLASS when reading.
			if(radioLine.Checked)
				NMPreferences.cls_SetBranchType((int)GRAPHIC_CLASS.GRAPHIC_LINE);
			else if(radioRectangle.Checked)
				NMPreferences.cls_SetBranchType((int)GRAPHIC_CLASS.GRAPHIC_RECTANGLE);
			else if(radioOval.Checked)
				NMPreferences.cls_SetBranchType((int)GRAPHIC_CLASS.GRAPHIC_CIRCLE);
			else if(radioFlexiBranch.Checked)
				NMPreferences.cls_SetBranchType((int)GRAPHIC_CLASS.GRAPHIC_BRANCHLINE);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioClockHorizon;
		private System.Windows.Forms.RadioButton radioDownLeft1st;
		private System.Windows.Forms.RadioButton radioDownRight1st;
		private System.Windows.Forms.RadioButton radioClockTop;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkDisplayOutlineNumber;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioRectangle;
		private System.Windows.Forms.RadioButton radioFlexiBranch;
		private System.Windows.Forms.RadioButton radioOval;
		private System.Windows.Forms.RadioButton radioLine;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the contents of this method with the
		/// code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPreference));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioClockHorizon = new System.Windows.Forms.RadioButton();
			this.radioDownLeft1st = new System.Windows.Forms.RadioButton();
			this.radioDownRight1st = new System.Windows.Forms.RadioButton();
			this.radioClockTop = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkDisplayOutlineNumber = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioRectangle = new System.Windows.Forms.RadioButton();
			this.radioFlexiBranch = new System.Windows.Forms.RadioButton();
			this.radioOval = new System.Windows.Forms.RadioButton();
			this.radioLine = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.radioClockHorizon);
			this.groupBox1.Controls.Add(this.radioDownLeft1st);
			this.groupBox1.Controls.Add(this.radioDownRight1st);
			this.groupBox1.Controls.Add(this.radioClockTop);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// radioClockHorizon
			// 
			this.radioClockHorizon.AccessibleDescription = null;
			this.radioClockHorizon.AccessibleName = null;
			resources.ApplyResources(this.radioClockHorizon, "radioClockHorizon");
			this.radioClockHorizon.BackgroundImage = null;
			this.radioClockHorizon.Font = null;
			this.radioClockHorizon.Name = "radioClockHorizon";
			this.radioClockHorizon.TabStop = true;
			this.radioClockHorizon.UseVisualStyleBackColor = true;
			this.radioClockHorizon.CheckedChanged += new System.EventHandler(this.HBranchOrderingChanged);
			// 
			// radioDownLeft1st
			// 
			this.radioDownLeft1st.AccessibleDescription = null;
			this.radioDownLeft1st.AccessibleName = null;
			resources.ApplyResources(this.radioDownLeft1st, "radioDownLeft1st");
			this.radioDownLeft1st.BackgroundImage = null;
			this.radioDownLeft1st.Font = null;
			this.radioDownLeft1st.Name = "radioDownLeft1st";
			this.radioDownLeft1st.TabStop = true;
			this.radioDownLeft1st.UseVisualStyleBackColor = true;
			this.radioDownLeft1st.CheckedChanged += new System.EventHandler(this.HBranchOrderingChanged);
			// 
			// radioDownRight1st
			// 
			this.radioDownRight1st.AccessibleDescription = null;
			this.radioDownRight1st.AccessibleName = null;
			resources.ApplyResources(this.radioDownRight1st, "radioDownRight1st");
			this.radioDownRight1st.BackgroundImage = null;
			this.radioDownRight1st.Font = null;
			this.radioDownRight1st.Name = "radioDownRight1st";
			this.radioDownRight1st.TabStop = true;
			this.radioDownRight1st.UseVisualStyleBackColor = true;
			this.radioDownRight1st.CheckedChanged += new System.EventHandler(this.HBranchOrderingChanged);
			// 
			// radioClockTop
			// 
			this.radioClockTop.AccessibleDescription = null;
			this.radioClockTop.AccessibleName = null;
			resources.ApplyResources(this.radioClockTop, "radioClockTop");
			this.radioClockTop.BackgroundImage = null;
			this.radioClockTop.Font = null;
			this.radioClockTop.Name = "radioClockTop";
			this.radioClockTop.TabStop = true;
			this.radioClockTop.UseVisualStyleBackColor = true;
			this.radioClockTop.CheckedChanged += new System.EventHandler(this.HBranchOrderingChanged);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = null;
			this.groupBox2.AccessibleName = null;
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.BackgroundImage = null;
			this.groupBox2.Controls.Add(this.checkDisplayOutlineNumber);
			this.groupBox2.Font = null;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// checkDisplayOutlineNumber
			// 
			this.checkDisplayOutlineNumber.AccessibleDescription = null;
			this.checkDisplayOutlineNumber.AccessibleName = null;
			resources.ApplyResources(this.checkDisplayOutlineNumber, "checkDisplayOutlineNumber");
			this.checkDisplayOutlineNumber.BackgroundImage = null;
			this.checkDisplayOutlineNumber.Font = null;
			this.checkDisplayOutlineNumber.Name = "checkDisplayOutlineNumber";
			this.checkDisplayOutlineNumber.UseVisualStyleBackColor = true;
			this.checkDisplayOutlineNumber.CheckedChanged += new System.EventHandler(this.HDisplayOutlineChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.AccessibleDescription = null;
			this.groupBox3.AccessibleName = null;
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.BackgroundImage = null;
			this.groupBox3.Controls.Add(this.radioRectangle);
			this.groupBox3.Controls.Add(this.radioFlexiBranch);
			this.groupBox3.Controls.Add(this.radioOval);
			this.groupBox3.Controls.Add(this.radioLine);
			this.groupBox3.Font = null;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// radioRectangle
			// 
			this.radioRectangle.AccessibleDescription = null;
			this.radioRectangle.AccessibleName = null;
			resources.ApplyResources(this.radioRectangle, "radioRectangle");
			this.radioRectangle.BackgroundImage = null;
			this.radioRectangle.Font = null;
			this.radioRectangle.Name = "radioRectangle";
			this.radioRectangle.TabStop = true;
			this.radioRectangle.UseVisualStyleBackColor = true;
			this.radioRectangle.CheckedChanged += new System.EventHandler(this.HBranchTypeChanged);
			// 
			// radioFlexiBranch
			// 
			this.radioFlexiBranch.AccessibleDescription = null;
			this.radioFlexiBranch.AccessibleName = null;
			resources.ApplyResources(this.radioFlexiBranch, "radioFlexiBranch");
			this.radioFlexiBranch.BackgroundImage = null;
			this.radioFlexiBranch.Font = null;
			this.radioFlexiBranch.Name = "radioFlexiBranch";
			this.radioFlexiBranch.TabStop = true;
			this.radioFlexiBranch.UseVisualStyleBackColor = true;
			this.radioFlexiBranch.CheckedChanged += new System.EventHandler(this.HBranchTypeChanged);
			// 
			// radioOval
			// 
			this.radioOval.AccessibleDescription = null;
			this.radioOval.AccessibleName = null;
			resources.ApplyResources(this.radioOval, "radioOval");
			this.radioOval.BackgroundImage = null;
			this.radioOval.Font = null;
			this.radioOval.Name = "radioOval";
			this.radioOval.TabStop = true;
			this.radioOval.UseVisualStyleBackColor = true;
			this.radioOval.CheckedChanged += new System.EventHandler(this.HBranchTypeChanged);
			// 
			// radioLine
			// 
			this.radioLine.AccessibleDescription = null;
			this.radioLine.AccessibleName = null;
			resources.ApplyResources(this.radioLine, "radioLine");
			this.radioLine.BackgroundImage = null;
			this.radioLine.Font = null;
			this.radioLine.Name = "radioLine";
			this.radioLine.TabStop = true;
			this.radioLine.UseVisualStyleBackColor = true;
			this.radioLine.CheckedChanged += new System.EventHandler(this.HBranchTypeChanged);
			// 
			// DisplayPreference
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = null;
			this.MinimumSize = new System.Drawing.Size(229, 301);
			this.Name = "DisplayPreference";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion 
		
		#endregion
	}
}
