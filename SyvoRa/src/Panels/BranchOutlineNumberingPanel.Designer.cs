namespace SyvoRa.Panels
{
    partial class BranchOutlineNumberingPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchOutlineNumberingPanel));
            this.checkBoxHideChildrenOutlineNumbers = new System.Windows.Forms.CheckBox();
            this.checkBoxResetChildrenOutlineNumbers = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.outlineFormatPanel = new SyvoRa.Panels.OutlineFormatPanel();
            this.SuspendLayout();
            // checkBoxHideChildrenOutlineNumbers
            resources.ApplyResources(this.checkBoxHideChildrenOutlineNumbers, "checkBoxHideChildrenOutlineNumbers");
            this.checkBoxHideChildrenOutlineNumbers.Name = "checkBoxHideChildrenOutlineNumbers";
            this.checkBoxHideChildrenOutlineNumbers.UseVisualStyleBackColor = true;
            this.checkBoxHideChildrenOutlineNumbers.CheckedChanged += new System.EventHandler(this.checkBoxHideChildrenOutlineNumbers_CheckedChanged);
            // checkBoxResetChildrenOutlineNumbers
            resources.ApplyResources(this.checkBoxResetChildrenOutlineNumbers, "checkBoxResetChildrenOutlineNumbers");
            this.checkBoxResetChildrenOutlineNumbers.Name = "checkBoxResetChildrenOutlineNumbers";
            this.checkBoxResetChildrenOutlineNumbers.UseVisualStyleBackColor = true;
            this.checkBoxResetChildrenOutlineNumbers.CheckedChanged += new System.EventHandler(this.checkBoxResetChildrenOutlineNumbers_CheckedChanged);
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // outlineFormatPanel
            this.outlineFormatPanel.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.outlineFormatPanel.BackgroundStyle.BorderBottomWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.outlineFormatPanel.BackgroundStyle.BorderLeftWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.BorderRightWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.BorderTopWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingBottom = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingLeft = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingRight = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingTop = 1;
            this.outlineFormatPanel.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            resources.ApplyResources(this.outlineFormatPanel, "outlineFormatPanel");
            this.outlineFormatPanel.Name = "outlineFormatPanel";
            this.outlineFormatPanel.OutlineFormat = null;
            this.outlineFormatPanel.OutlineFormatChanged += new System.EventHandler(this.outlineFormatPanel_OutlineFormatChanged);
            // $this
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.outlineFormatPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxResetChildrenOutlineNumbers);
            this.Controls.Add(this.checkBoxHideChildrenOutlineNumbers);
            this.Name = "BranchOutlineNumberingPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxHideChildrenOutlineNumbers;
        private System.Windows.Forms.CheckBox checkBoxResetChildrenOutlineNumbers;
        private System.Windows.Forms.Label label1;
        private OutlineFormatPanel outlineFormatPanel;
    }
}
