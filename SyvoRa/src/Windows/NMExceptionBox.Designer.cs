namespace SyvoRa.Windows
{
    partial class NMExceptionBox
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NMExceptionBox));
            this.buttonSaveDocuments = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.Font = null;
            // 
            // buttonSaveDocuments
            // 
            this.buttonSaveDocuments.AccessibleDescription = null;
            this.buttonSaveDocuments.AccessibleName = null;
            resources.ApplyResources(this.buttonSaveDocuments, "buttonSaveDocuments");
            this.buttonSaveDocuments.BackgroundImage = null;
            this.buttonSaveDocuments.Font = null;
            this.buttonSaveDocuments.Name = "buttonSaveDocuments";
            this.buttonSaveDocuments.UseVisualStyleBackColor = true;
            this.buttonSaveDocuments.Click += new System.EventHandler(this.buttonSaveDocuments_Click);
            // 
            // NMExceptionBox
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.buttonSaveDocuments);
            this.Font = null;
            this.Icon = null;
            this.Name = "NMExceptionBox";
            this.Controls.SetChildIndex(this.buttonSaveDocuments, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonSaveDocuments;




    }
}
