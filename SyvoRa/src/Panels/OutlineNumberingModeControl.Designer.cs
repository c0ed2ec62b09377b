namespace SyvoRa.Panels
{
	partial class OutlineNumberingModeControl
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
			this.buttonXBaseDownBothSidesLeftFirst = new SyvoRa.Panels.ButtonXBase();
			this.buttonXBaseDownBothSidesRightFirst = new SyvoRa.Panels.ButtonXBase();
			this.buttonXBaseClockWiseFromHorizontal = new SyvoRa.Panels.ButtonXBase();
			this.buttonXBaseClockWiseFromTop = new SyvoRa.Panels.ButtonXBase();
			this.SuspendLayout();
			// 
			// buttonXBaseDownBothSidesLeftFirst
			// 
			this.buttonXBaseDownBothSidesLeftFirst.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseDownBothSidesLeftFirst.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseDownBothSidesLeftFirst.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
			this.buttonXBaseDownBothSidesLeftFirst.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseDownBothSidesLeftFirst.Image = ((System.Drawing.Image)(UIImages.t1RightFirst));
			this.buttonXBaseDownBothSidesLeftFirst.Location = new System.Drawing.Point(143, 3);
			this.buttonXBaseDownBothSidesLeftFirst.Name = "buttonXBaseDownBothSidesLeftFirst";
			this.buttonXBaseDownBothSidesLeftFirst.ShowAddImage = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowCursorFullSize = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowCursorIndicator = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowDeleteCross = false;
			this.buttonXBaseDownBothSidesLeftFirst.ShowPopupIndicator = false;
			this.buttonXBaseDownBothSidesLeftFirst.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseDownBothSidesLeftFirst.TabIndex = 9;
			this.buttonXBaseDownBothSidesLeftFirst.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseDownBothSidesLeftFirst_KeyUp);
			this.buttonXBaseDownBothSidesLeftFirst.FilteredMouseUp += new System.EventHandler(this.buttonXBaseDownBothSidesLeftFirst_Click);
			// 
			// buttonXBaseDownBothSidesRightFirst
			// 
			this.buttonXBaseDownBothSidesRightFirst.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseDownBothSidesRightFirst.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseDownBothSidesRightFirst.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
			this.buttonXBaseDownBothSidesRightFirst.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseDownBothSidesRightFirst.Image = ((System.Drawing.Image)(UIImages.t1LeftFirst));
			this.buttonXBaseDownBothSidesRightFirst.Location = new System.Drawing.Point(96, 3);
			this.buttonXBaseDownBothSidesRightFirst.Name = "buttonXBaseDownBothSidesRightFirst";
			this.buttonXBaseDownBothSidesRightFirst.ShowAddImage = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowCursorFullSize = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowCursorIndicator = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowDeleteCross = false;
			this.buttonXBaseDownBothSidesRightFirst.ShowPopupIndicator = false;
			this.buttonXBaseDownBothSidesRightFirst.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseDownBothSidesRightFirst.TabIndex = 8;
			this.buttonXBaseDownBothSidesRightFirst.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseDownBothSidesLeftFirst_KeyUp);
			this.buttonXBaseDownBothSidesRightFirst.FilteredMouseUp += new System.EventHandler(this.buttonXBaseDownBothSidesLeftFirst_Click);
			// 
			// buttonXBaseClockWiseFromHorizontal
			// 
			this.buttonXBaseClockWiseFromHorizontal.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseClockWiseFromHorizontal.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseClockWiseFromHorizontal.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
			this.buttonXBaseClockWiseFromHorizontal.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseClockWiseFromHorizontal.Image = ((System.Drawing.Image)(UIImages.t1Clockwise3));
			this.buttonXBaseClockWiseFromHorizontal.Location = new System.Drawing.Point(49, 3);
			this.buttonXBaseClockWiseFromHorizontal.Name = "buttonXBaseClockWiseFromHorizontal";
			this.buttonXBaseClockWiseFromHorizontal.ShowAddImage = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowCursorFullSize = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowCursorIndicator = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowDeleteCross = false;
			this.buttonXBaseClockWiseFromHorizontal.ShowPopupIndicator = false;
			this.buttonXBaseClockWiseFromHorizontal.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseClockWiseFromHorizontal.TabIndex = 7;
			this.buttonXBaseClockWiseFromHorizontal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseDownBothSidesLeftFirst_KeyUp);
			this.buttonXBaseClockWiseFromHorizontal.FilteredMouseUp += new System.EventHandler(this.buttonXBaseDownBothSidesLeftFirst_Click);
			// 
			// buttonXBaseClockWiseFromTop
			// 
			this.buttonXBaseClockWiseFromTop.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseClockWiseFromTop.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseClockWiseFromTop.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
			this.buttonXBaseClockWiseFromTop.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseClockWiseFromTop.Image = ((System.Drawing.Image)(UIImages.t1Clockwise12));
			this.buttonXBaseClockWiseFromTop.Location = new System.Drawing.Point(2, 3);
			this.buttonXBaseClockWiseFromTop.Name = "buttonXBaseClockWiseFromTop";
			this.buttonXBaseClockWiseFromTop.ShowAddImage = false;
			this.buttonXBaseClockWiseFromTop.ShowCursorFullSize = false;
			this.buttonXBaseClockWiseFromTop.ShowCursorIndicator = false;
			this.buttonXBaseClockWiseFromTop.ShowDeleteCross = false;
			this.buttonXBaseClockWiseFromTop.ShowPopupIndicator = false;
			this.buttonXBaseClockWiseFromTop.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseClockWiseFromTop.TabIndex = 6;
			this.buttonXBaseClockWiseFromTop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseDownBothSidesLeftFirst_KeyUp);
			this.buttonXBaseClockWiseFromTop.FilteredMouseUp += new System.EventHandler(this.buttonXBaseDownBothSidesLeftFirst_Click);
			// 
			// OutlineNumberingModeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonXBaseDownBothSidesLeftFirst);
			this.Controls.Add(this.buttonXBaseDownBothSidesRightFirst);
			this.Controls.Add(this.buttonXBaseClockWiseFromHorizontal);
			this.Controls.Add(this.buttonXBaseClockWiseFromTop);
			this.Name = "OutlineNumberingModeControl";
			this.Size = new System.Drawing.Size(188, 47);
			this.ResumeLayout(false);

		}

		#endregion

		private SyvoRa.Panels.ButtonXBase buttonXBaseDownBothSidesLeftFirst;
		private SyvoRa.Panels.ButtonXBase buttonXBaseDownBothSidesRightFirst;
		private SyvoRa.Panels.ButtonXBase buttonXBaseClockWiseFromHorizontal;
		private SyvoRa.Panels.ButtonXBase buttonXBaseClockWiseFromTop;
	}
}
