namespace SyvoRa.Panels
{
    partial class FloatingToolWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonArrow = new ToolButton();
            this.buttonHand = new ToolButton();
            this.buttonAddBranch = new ToolButton();
            this.buttonAddSibling = new ToolButton();
            this.buttonAddBranchAtPoint = new ToolButton();
            this.buttonLinkLine = new ToolButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonArrow
            // 
            this.buttonArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonArrow.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonArrow.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonArrow.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonArrow.Location = new System.Drawing.Point(0, 0);
            this.buttonArrow.Margin = new System.Windows.Forms.Padding(0);
            this.buttonArrow.MinimumSize = new System.Drawing.Size(32, 32);
            this.buttonArrow.Name = "buttonArrow";
            this.buttonArrow.ShowAddImage = false;
            this.buttonArrow.ShowCursorFullSize = true;
            this.buttonArrow.ShowCursorIndicator = false;
            this.buttonArrow.ShowDeleteCross = false;
            this.buttonArrow.ShowPopupIndicator = false;
            this.buttonArrow.Size = new System.Drawing.Size(32, 32);
            this.buttonArrow.TabIndex = 0;
            this.buttonArrow.FilteredMouseUp += new System.EventHandler(this.buttonArrow_Click);
            // 
            // buttonHand
            // 
            this.buttonHand.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonHand.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonHand.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonHand.DrawnCursorStyle = System.Windows.Forms.Cursors.NoMove2D;
            this.buttonHand.Image = UIImages.HandCursor;
            this.buttonHand.Location = new System.Drawing.Point(32, 0);
            this.buttonHand.Margin = new System.Windows.Forms.Padding(0);
            this.buttonHand.Name = "buttonHand";
            this.buttonHand.ShowAddImage = false;
            this.buttonHand.ShowCursorFullSize = false;
            this.buttonHand.ShowCursorIndicator = false;
            this.buttonHand.ShowDeleteCross = false;
            this.buttonHand.ShowPopupIndicator = false;
            this.buttonHand.Size = new System.Drawing.Size(32, 32);
            this.buttonHand.TabIndex = 1;
            this.buttonHand.FilteredMouseUp += new System.EventHandler(this.buttonHand_Click);
            // 
            // buttonAddBranch
            // 
            this.buttonAddBranch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAddBranch.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAddBranch.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAddBranch.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAddBranch.Image = UIImages.cursoraddchild;
            this.buttonAddBranch.Location = new System.Drawing.Point(96, 0);
            this.buttonAddBranch.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAddBranch.Name = "buttonAddBranch";
            this.buttonAddBranch.ShowAddImage = false;
            this.buttonAddBranch.ShowCursorFullSize = false;
            this.buttonAddBranch.ShowCursorIndicator = false;
            this.buttonAddBranch.ShowDeleteCross = false;
            this.buttonAddBranch.ShowPopupIndicator = false;
            this.buttonAddBranch.Size = new System.Drawing.Size(32, 32);
            this.buttonAddBranch.TabIndex = 2;
            this.buttonAddBranch.FilteredMouseUp += new System.EventHandler(this.buttonAddBranch_Click);
            // 
            // buttonAddSibling
            // 
            this.buttonAddSibling.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAddSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAddSibling.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAddSibling.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAddSibling.Image = UIImages.cursoraddsibling;
            this.buttonAddSibling.Location = new System.Drawing.Point(128, 0);
            this.buttonAddSibling.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAddSibling.Name = "buttonAddSibling";
            this.buttonAddSibling.ShowAddImage = false;
            this.buttonAddSibling.ShowCursorFullSize = false;
            this.buttonAddSibling.ShowCursorIndicator = false;
            this.buttonAddSibling.ShowDeleteCross = false;
            this.buttonAddSibling.ShowPopupIndicator = false;
            this.buttonAddSibling.Size = new System.Drawing.Size(32, 32);
            this.buttonAddSibling.TabIndex = 3;
            this.buttonAddSibling.FilteredMouseUp += new System.EventHandler(this.buttonAddSibling_Click);
            // 
            // buttonAddBranchAtPoint
            // 
            this.buttonAddBranchAtPoint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAddBranchAtPoint.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAddBranchAtPoint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAddBranchAtPoint.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAddBranchAtPoint.Location = new System.Drawing.Point(64, 0);
            this.buttonAddBranchAtPoint.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAddBranchAtPoint.Name = "buttonAddBranchAtPoint";
            this.buttonAddBranchAtPoint.ShowAddImage = false;
            this.buttonAddBranchAtPoint.ShowCursorFullSize = false;
            this.buttonAddBranchAtPoint.ShowCursorIndicator = true;
            this.buttonAddBranchAtPoint.ShowDeleteCross = false;
            this.buttonAddBranchAtPoint.ShowPopupIndicator = false;
            this.buttonAddBranchAtPoint.Size = new System.Drawing.Size(32, 32);
            this.buttonAddBranchAtPoint.TabIndex = 5;
            this.buttonAddBranchAtPoint.FilteredMouseUp += new System.EventHandler(this.buttonAddBranchAtPointFire_Click);
            // 
            // buttonLinkLine
            // 
            this.buttonLinkLine.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonLinkLine.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonLinkLine.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonLinkLine.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonLinkLine.Image = UIImages.LinkCursor;
            this.buttonLinkLine.Location = new System.Drawing.Point(160, 0);
            this.buttonLinkLine.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLinkLine.Name = "buttonLinkLine";
            this.buttonLinkLine.ShowAddImage = false;
            this.buttonLinkLine.ShowCursorFullSize = false;
            this.buttonLinkLine.ShowCursorIndicator = false;
            this.buttonLinkLine.ShowDeleteCross = false;
            this.buttonLinkLine.ShowPopupIndicator = false;
            this.buttonLinkLine.Size = new System.Drawing.Size(32, 32);
            this.buttonLinkLine.TabIndex = 6;
            this.buttonLinkLine.FilteredMouseUp += new System.EventHandler(this.buttonLinkLine_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonArrow);
            this.flowLayoutPanel1.Controls.Add(this.buttonHand);
            this.flowLayoutPanel1.Controls.Add(this.buttonAddBranchAtPoint);
            this.flowLayoutPanel1.Controls.Add(this.buttonAddBranch);
            this.flowLayoutPanel1.Controls.Add(this.buttonAddSibling);
            this.flowLayoutPanel1.Controls.Add(this.buttonLinkLine);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(22, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(192, 32);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // FloatingToolWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(215, 33);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FloatingToolWindow";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ToolButton buttonArrow;
        private ToolButton buttonHand;
        private ToolButton buttonAddBranch;
        private ToolButton buttonAddSibling;
        private ToolButton buttonAddBranchAtPoint;
        private ToolButton buttonLinkLine;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
