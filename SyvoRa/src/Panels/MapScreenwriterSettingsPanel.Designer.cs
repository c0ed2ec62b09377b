namespace SyvoRa.Panels
{
    partial class MapScreenwriterSettingsPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapScreenwriterSettingsPanel));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textboxSceneBreaksTopNextPage = new System.Windows.Forms.TextBox();
            this.textboxSceneBreaksBottomPage = new System.Windows.Forms.TextBox();
            this.checkboxSceneBreaksAutoContinuedNum = new System.Windows.Forms.CheckBox();
            this.checkboxSceneBreaksTopNextPage = new System.Windows.Forms.CheckBox();
            this.checkboxSceneBreaksBottomPage = new System.Windows.Forms.CheckBox();
            this.checkboxDialogBreaksBottomPage = new System.Windows.Forms.CheckBox();
            this.checkboxDialogBreaksTopNextPage = new System.Windows.Forms.CheckBox();
            this.checkboxDialogBreaksAutomaticCharContinued = new System.Windows.Forms.CheckBox();
            this.textboxDialogBreaksBottomPage = new System.Windows.Forms.TextBox();
            this.textboxDialogBreaksTopNextPage = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxUseDocumentSetting = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.textboxSceneBreaksTopNextPage);
            this.groupBox2.Controls.Add(this.textboxSceneBreaksBottomPage);
            this.groupBox2.Controls.Add(this.checkboxSceneBreaksAutoContinuedNum);
            this.groupBox2.Controls.Add(this.checkboxSceneBreaksTopNextPage);
            this.groupBox2.Controls.Add(this.checkboxSceneBreaksBottomPage);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // textboxSceneBreaksTopNextPage
            // 
            resources.ApplyResources(this.textboxSceneBreaksTopNextPage, "textboxSceneBreaksTopNextPage");
            this.textboxSceneBreaksTopNextPage.Name = "textboxSceneBreaksTopNextPage";
            this.textboxSceneBreaksTopNextPage.TextChanged += new System.EventHandler(this.textboxSceneBreaksTopNextPage_TextChanged);
            // 
            // textboxSceneBreaksBottomPage
            // 
            resources.ApplyResources(this.textboxSceneBreaksBottomPage, "textboxSceneBreaksBottomPage");
            this.textboxSceneBreaksBottomPage.Name = "textboxSceneBreaksBottomPage";
            this.textboxSceneBreaksBottomPage.TextChanged += new System.EventHandler(this.textboxSceneBreaksBottomPage_TextChanged);
            // 
            // checkboxSceneBreaksAutoContinuedNum
            // 
            resources.ApplyResources(this.checkboxSceneBreaksAutoContinuedNum, "checkboxSceneBreaksAutoContinuedNum");
            this.checkboxSceneBreaksAutoContinuedNum.Name = "checkboxSceneBreaksAutoContinuedNum";
            this.checkboxSceneBreaksAutoContinuedNum.UseVisualStyleBackColor = true;
            this.checkboxSceneBreaksAutoContinuedNum.CheckedChanged += new System.EventHandler(this.checkboxSceneBreaksAutoContinuedNum_CheckedChanged);
            // 
            // checkboxSceneBreaksTopNextPage
            // 
            resources.ApplyResources(this.checkboxSceneBreaksTopNextPage, "checkboxSceneBreaksTopNextPage");
            this.checkboxSceneBreaksTopNextPage.Name = "checkboxSceneBreaksTopNextPage";
            this.checkboxSceneBreaksTopNextPage.UseVisualStyleBackColor = true;
            this.checkboxSceneBreaksTopNextPage.CheckedChanged += new System.EventHandler(this.checkboxSceneBreaksTopNextPage_CheckedChanged);
            // 
            // checkboxSceneBreaksBottomPage
            // 
            resources.ApplyResources(this.checkboxSceneBreaksBottomPage, "checkboxSceneBreaksBottomPage");
            this.checkboxSceneBreaksBottomPage.Name = "checkboxSceneBreaksBottomPage";
            this.checkboxSceneBreaksBottomPage.UseVisualStyleBackColor = true;
            this.checkboxSceneBreaksBottomPage.CheckedChanged += new System.EventHandler(this.checkboxSceneBreaksBottomPage_CheckedChanged);
            // 
            // checkboxDialogBreaksBottomPage
            // 
            resources.ApplyResources(this.checkboxDialogBreaksBottomPage, "checkboxDialogBreaksBottomPage");
            this.checkboxDialogBreaksBottomPage.Name = "checkboxDialogBreaksBottomPage";
            this.checkboxDialogBreaksBottomPage.UseVisualStyleBackColor = true;
            this.checkboxDialogBreaksBottomPage.CheckedChanged += new System.EventHandler(this.checkboxDialogBreaksBottomPage_CheckedChanged);
            // 
            // checkboxDialogBreaksTopNextPage
            // 
            resources.ApplyResources(this.checkboxDialogBreaksTopNextPage, "checkboxDialogBreaksTopNextPage");
            this.checkboxDialogBreaksTopNextPage.Name = "checkboxDialogBreaksTopNextPage";
            this.checkboxDialogBreaksTopNextPage.UseVisualStyleBackColor = true;
            this.checkboxDialogBreaksTopNextPage.CheckedChanged += new System.EventHandler(this.checkboxDialogBreaksTopNextPage_CheckedChanged);
            // 
            // checkboxDialogBreaksAutomaticCharContinued
            // 
            resources.ApplyResources(this.checkboxDialogBreaksAutomaticCharContinued, "checkboxDialogBreaksAutomaticCharContinued");
            this.checkboxDialogBreaksAutomaticCharContinued.Name = "checkboxDialogBreaksAutomaticCharContinued";
            this.checkboxDialogBreaksAutomaticCharContinued.UseVisualStyleBackColor = true;
            this.checkboxDialogBreaksAutomaticCharContinued.CheckedChanged += new System.EventHandler(this.checkboxDialogBreaksAutomaticCharContinued_CheckedChanged);
            // 
            // textboxDialogBreaksBottomPage
            // 
            resources.ApplyResources(this.textboxDialogBreaksBottomPage, "textboxDialogBreaksBottomPage");
            this.textboxDialogBreaksBottomPage.Name = "textboxDialogBreaksBottomPage";
            this.textboxDialogBreaksBottomPage.TextChanged += new System.EventHandler(this.textboxDialogBreaksBottomPage_TextChanged);
            // 
            // textboxDialogBreaksTopNextPage
            // 
            resources.ApplyResources(this.textboxDialogBreaksTopNextPage, "textboxDialogBreaksTopNextPage");
            this.textboxDialogBreaksTopNextPage.Name = "textboxDialogBreaksTopNextPage";
            this.textboxDialogBreaksTopNextPage.TextChanged += new System.EventHandler(this.textboxDialogBreaksTopNextPage_TextChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.textboxDialogBreaksTopNextPage);
            this.groupBox1.Controls.Add(this.textboxDialogBreaksBottomPage);
            this.groupBox1.Controls.Add(this.checkboxDialogBreaksAutomaticCharContinued);
            this.groupBox1.Controls.Add(this.checkboxDialogBreaksTopNextPage);
            this.groupBox1.Controls.Add(this.checkboxDialogBreaksBottomPage);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxUseDocumentSetting
            // 
            resources.ApplyResources(this.checkBoxUseDocumentSetting, "checkBoxUseDocumentSetting");
            this.checkBoxUseDocumentSetting.Name = "checkBoxUseDocumentSetting";
            this.checkBoxUseDocumentSetting.UseVisualStyleBackColor = true;
            this.checkBoxUseDocumentSetting.CheckedChanged += new System.EventHandler(this.checkBoxUseDocumentSetting_CheckedChanged);
            // 
            // MapScreenwriterSettingsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkBoxUseDocumentSetting);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "MapScreenwriterSettingsPanel";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textboxSceneBreaksTopNextPage;
        private System.Windows.Forms.TextBox textboxSceneBreaksBottomPage;
        private System.Windows.Forms.CheckBox checkboxSceneBreaksAutoContinuedNum;
        private System.Windows.Forms.CheckBox checkboxSceneBreaksTopNextPage;
        private System.Windows.Forms.CheckBox checkboxSceneBreaksBottomPage;
        private System.Windows.Forms.CheckBox checkboxDialogBreaksBottomPage;
        private System.Windows.Forms.CheckBox checkboxDialogBreaksTopNextPage;
        private System.Windows.Forms.CheckBox checkboxDialogBreaksAutomaticCharContinued;
        private System.Windows.Forms.TextBox textboxDialogBreaksBottomPage;
        private System.Windows.Forms.TextBox textboxDialogBreaksTopNextPage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxUseDocumentSetting;
    }
}
