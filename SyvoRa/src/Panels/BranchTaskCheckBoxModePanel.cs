/*
 * Builds a panel with two group boxes: one holds a document task checkbox control, and the other
 * holds a map task settings panel that the constructor creates. A change from either child is
 * passed on through the panel's own SettingsChanged event, so a listener needs to subscribe in
 * only one place.
 */
namespace SyvoRa.Panels
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class BranchTaskCheckBoxModePanel : BasePanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private DocumentTaskCheckboxControl documentTaskCheckboxControl1;
		private System.Windows.Forms.GroupBox groupBox2;

		#region Dispose
		//Clean up any resources being used
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			
			}
			base.Dispose(disposing);			
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchTaskCheckBoxModePanel));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.documentTaskCheckboxControl1 = new SyvoRa.Panels.DocumentTaskCheckboxControl();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.documentTaskCheckboxControl1);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// documentTaskCheckboxControl1
			// 
			this.documentTaskCheckboxControl1.AccessibleDescription = null;
			this.documentTaskCheckboxControl1.AccessibleName = null;
			resources.ApplyResources(this.documentTaskCheckboxControl1, "documentTaskCheckboxControl1");
			this.documentTaskCheckboxControl1.BackColor = System.Drawing.Color.Transparent;
			this.documentTaskCheckboxControl1.BackgroundImage = null;
			this.documentTaskCheckboxControl1.Font = null;
			this.documentTaskCheckboxControl1.Name = "documentTaskCheckboxControl1";
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = null;
			this.groupBox2.AccessibleName = null;
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.BackgroundImage = null;
			this.groupBox2.Font = null;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// BranchTaskCheckBoxModePanel
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = null;
			this.Name = "BranchTaskCheckBoxModePanel";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods
		public BranchTaskCheckBoxModePanel(IUIContext context) : base(context)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The checkbox control gets the same context as the base panel. This must run after
			// InitializeComponent, which is where the control is created.
			this.documentTaskCheckboxControl1.SetContext(context);
			MapTaskSettingsPanel mapTaskSettings = new MapTaskSettingsPanel(context);
			mapTaskSettings.BackColor = System.Drawing.Color.Transparent;
			mapTaskSettings.BorderStyle = BorderStyle.None;
			mapTaskSettings.Dock = DockStyle.Fill;
			// The settings panel is docked to fill groupBox2, so it resizes along with the group
			// box.
			groupBox2.Controls.Add(mapTaskSettings);
			mapTaskSettings.SettingsChanged+=new EventHandler(taskSettings_SettingsChanged);
			this.documentTaskCheckboxControl1.CheckedChanged+=new EventHandler(documentTaskCheckboxControl1_CheckedChanged);
		}

		private void documentTaskCheckboxControl1_CheckedChanged(object sender, EventArgs e)
		{
			this.OnSettingsChanged();
		}

		private void taskSettings_SettingsChanged(object sender, EventArgs e)
		{
			this.OnSettingsChanged();
		}

		public event EventHandler SettingsChanged;

		/// <summary>
		/// Handlers receive this panel as the sender, not the child control that changed. Nothing
		/// happens when no handler is attached.
		/// </summary>
		protected virtual void OnSettingsChanged()
		{
			if(this.SettingsChanged != null) this.SettingsChanged(this, EventArgs.Empty);
		}

		#endregion

	}
}
