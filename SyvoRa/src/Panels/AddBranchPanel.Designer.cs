namespace SyvoRa.Panels
{
    partial class AddBranchPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkMakeDefault = new System.Windows.Forms.CheckBox();
            this.branchStyleControl = new SyvoRa.Panels.BranchStyleControl();
            this.SuspendLayout();
            // 
            // checkMakeDefault
            // 
            this.checkMakeDefault.AutoSize = true;
            this.checkMakeDefault.Checked = true;
            this.checkMakeDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkMakeDefault.Location = new System.Drawing.Point(3, 49);
            this.checkMakeDefault.Name = "checkMakeDefault";
            this.checkMakeDefault.Size = new System.Drawing.Size(125, 17);
            this.checkMakeDefault.TabIndex = 4;
            this.checkMakeDefault.Text = "Make this the default";
            this.checkMakeDefault.UseVisualStyleBackColor = true;
            // 
            // branchStyleControl
            // 
            this.branchStyleControl.AutoSize = true;
            this.branchStyleControl.BackColor = System.Drawing.Color.Transparent;
            this.branchStyleControl.BranchType = global::SyvoRa.Panels.BranchTypes.Undefined;
            this.branchStyleControl.Location = new System.Drawing.Point(0, 0);
            this.branchStyleControl.Name = "branchStyleControl";
            this.branchStyleControl.ShowBPSIndicator = false;
            this.branchStyleControl.ShowSiblingsImages = false;
            this.branchStyleControl.Size = new System.Drawing.Size(189, 47);
            this.branchStyleControl.TabIndex = 5;
            this.branchStyleControl.BranchTypeSelected += new System.EventHandler<SyvoRa.Panels.BranchTypeSelectionChangedEventArgs>(this.branchStyleControl_SelectedBranchTypeChanged);
            // 
            // AddBranchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.branchStyleControl);
            this.Controls.Add(this.checkMakeDefault);
            this.Name = "AddBranchPanel";
            this.Size = new System.Drawing.Size(194, 71);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkMakeDefault;
        private BranchStyleControl branchStyleControl;
    }
}
