namespace SyvoRa.Panels
{
	partial class GraphicZOrderControl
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
		private void InitializeComponent() {
			this.buttonXBaseBringToFront = new ButtonXBase();
			this.buttonXBaseSendToBack = new ButtonXBase();
			this.buttonXBase1LevelToBack = new ButtonXBase();
			this.buttonXBase1LevelToFront = new ButtonXBase();
			this.SuspendLayout();
			// 
			// buttonXBaseBringToFront
			// 
			this.buttonXBaseBringToFront.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			// 
			// 
			// 
			this.buttonXBaseBringToFront.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseBringToFront.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseBringToFront.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseBringToFront.Image = UIImages.t1ArrangeBringToFront;
			this.buttonXBaseBringToFront.Location = new System.Drawing.Point(44, 1);
			this.buttonXBaseBringToFront.Margin = new System.Windows.Forms.Padding(1);
			this.buttonXBaseBringToFront.Name = "buttonXBaseBringToFront";
			this.buttonXBaseBringToFront.ShowAddImage = false;
			this.buttonXBaseBringToFront.ShowCursorFullSize = false;
			this.buttonXBaseBringToFront.ShowCursorIndicator = false;
			this.buttonXBaseBringToFront.ShowDeleteCross = false;
			this.buttonXBaseBringToFront.ShowPopupIndicator = false;
			this.buttonXBaseBringToFront.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseBringToFront.TabIndex = 1;
			this.buttonXBaseBringToFront.FilteredMouseUp += new System.EventHandler(this.buttonXBaseBringToFront_Click);
			// 
			// buttonXBaseSendToBack
			// 
			this.buttonXBaseSendToBack.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			// 
			// 
			// 
			this.buttonXBaseSendToBack.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseSendToBack.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseSendToBack.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseSendToBack.Image = UIImages.t1ArrangeSendtoBack;
			this.buttonXBaseSendToBack.Location = new System.Drawing.Point(87, 1);
			this.buttonXBaseSendToBack.Margin = new System.Windows.Forms.Padding(1);
			this.buttonXBaseSendToBack.Name = "buttonXBaseSendToBack";
			this.buttonXBaseSendToBack.ShowAddImage = false;
			this.buttonXBaseSendToBack.ShowCursorFullSize = false;
			this.buttonXBaseSendToBack.ShowCursorIndicator = false;
			this.buttonXBaseSendToBack.ShowDeleteCross = false;
			this.buttonXBaseSendToBack.ShowPopupIndicator = false;
			this.buttonXBaseSendToBack.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseSendToBack.TabIndex = 2;
			this.buttonXBaseSendToBack.FilteredMouseUp += new System.EventHandler(this.buttonXBaseSendToBack_Click);
			// 
			// buttonXBase1LevelToBack
			// 
			this.buttonXBase1LevelToBack.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			// 
			// 
			// 
			this.buttonXBase1LevelToBack.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBase1LevelToBack.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBase1LevelToBack.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBase1LevelToBack.Image = UIImages.t1ArrangeSendBack;
			this.buttonXBase1LevelToBack.Location = new System.Drawing.Point(130, 1);
			this.buttonXBase1LevelToBack.Margin = new System.Windows.Forms.Padding(1);
			this.buttonXBase1LevelToBack.Name = "buttonXBase1LevelToBack";
			this.buttonXBase1LevelToBack.ShowAddImage = false;
			this.buttonXBase1LevelToBack.ShowCursorFullSize = false;
			this.buttonXBase1LevelToBack.ShowCursorIndicator = false;
			this.buttonXBase1LevelToBack.ShowDeleteCross = false;
			this.buttonXBase1LevelToBack.ShowPopupIndicator = false;
			this.buttonXBase1LevelToBack.Size = new System.Drawing.Size(41, 40);
			this.buttonXBase1LevelToBack.TabIndex = 3;
			this.buttonXBase1LevelToBack.FilteredMouseUp += new System.EventHandler(this.buttonXBase1LevelToBack_Click);
			// 
			// buttonXBase1LevelToFront
			// 
			this.buttonXBase1LevelToFront.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			// 
			// 
			// 
			this.buttonXBase1LevelToFront.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBase1LevelToFront.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBase1LevelToFront.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBase1LevelToFront.Image = UIImages.t1ArrangeBringFront;
			this.buttonXBase1LevelToFront.Location = new System.Drawing.Point(1, 1);
			this.buttonXBase1LevelToFront.Margin = new System.Windows.Forms.Padding(1);
			this.buttonXBase1LevelToFront.Name = "buttonXBase1LevelToFront";
			this.buttonXBase1LevelToFront.ShowAddImage = false;
			this.buttonXBase1LevelToFront.ShowCursorFullSize = false;
			this.buttonXBase1LevelToFront.ShowCursorIndicator = false;
			this.buttonXBase1LevelToFront.ShowDeleteCross = false;
			this.buttonXBase1LevelToFront.ShowPopupIndicator = false;
			this.buttonXBase1LevelToFront.Size = new System.Drawing.Size(41, 40);
			this.buttonXBase1LevelToFront.TabIndex = 0;
			this.buttonXBase1LevelToFront.FilteredMouseUp += new System.EventHandler(this.buttonXBase1LevelToFront_Click);
			// 
			// GraphicZOrderControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.buttonXBase1LevelToBack);
			this.Controls.Add(this.buttonXBaseSendToBack);
			this.Controls.Add(this.buttonXBaseBringToFront);
			this.Controls.Add(this.buttonXBase1LevelToFront);
			this.Name = "GraphicZOrderControl";
			this.Size = new System.Drawing.Size(175, 45);
			this.ResumeLayout(false);

		}

		#endregion

        private ButtonXBase buttonXBaseBringToFront;
        private ButtonXBase buttonXBaseSendToBack;
        private ButtonXBase buttonXBase1LevelToBack;
        private ButtonXBase buttonXBase1LevelToFront;
	}
}
