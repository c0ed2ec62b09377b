namespace SyvoRa.Licensing
{
    partial class EnterLicenseKey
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterLicenseKey));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textLicenceKey = new System.Windows.Forms.TextBox();
            this.textOwnerName = new System.Windows.Forms.TextBox();
            this.buttonVisit = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textLicenceKey
            // 
            resources.ApplyResources(this.textLicenceKey, "textLicenceKey");
            this.textLicenceKey.Name = "textLicenceKey";
            this.textLicenceKey.TextChanged += new System.EventHandler(this.HSomeText);
            // 
            // textOwnerName
            // 
            resources.ApplyResources(this.textOwnerName, "textOwnerName");
            this.textOwnerName.Name = "textOwnerName";
            this.textOwnerName.TextChanged += new System.EventHandler(this.HSomeText);
            // 
            // buttonVisit
            // 
            resources.ApplyResources(this.buttonVisit, "buttonVisit");
            this.buttonVisit.Name = "buttonVisit";
            this.buttonVisit.UseVisualStyleBackColor = true;
            this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
            // 
            // buttonExit
            // 
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonPurchase
            // 
            resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
            this.buttonPurchase.Name = "buttonPurchase";
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // EnterLicenseKey
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonExit;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonPurchase);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonVisit);
            this.Controls.Add(this.textOwnerName);
            this.Controls.Add(this.textLicenceKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterLicenseKey";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textLicenceKey;
        private System.Windows.Forms.TextBox textOwnerName;
        private System.Windows.Forms.Button buttonVisit;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonPurchase;
        private System.Windows.Forms.Button buttonSave;
    }
}
