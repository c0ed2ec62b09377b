namespace SyvoRa.Licensing
{
    partial class TrialLicenceAlert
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialLicenceAlert));
            this.progressDayUsed = new System.Windows.Forms.ProgressBar();
            this.labelDayLeft = new System.Windows.Forms.Label();
            this.buttonVisit = new System.Windows.Forms.Button();
            this.buttonContinue = new System.Windows.Forms.Button();
            this.buttonEnterLic = new System.Windows.Forms.Button();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressDayUsed
            // 
            this.progressDayUsed.AccessibleDescription = null;
            this.progressDayUsed.AccessibleName = null;
            resources.ApplyResources(this.progressDayUsed, "progressDayUsed");
            this.progressDayUsed.BackgroundImage = null;
            this.progressDayUsed.Font = null;
            this.progressDayUsed.Maximum = 30;
            this.progressDayUsed.Name = "progressDayUsed";
            this.progressDayUsed.Value = 17;
            // 
            // labelDayLeft
            // 
            this.labelDayLeft.AccessibleDescription = null;
            this.labelDayLeft.AccessibleName = null;
            resources.ApplyResources(this.labelDayLeft, "labelDayLeft");
            this.labelDayLeft.Font = null;
            this.labelDayLeft.Name = "labelDayLeft";
            // 
            // buttonVisit
            // 
            this.buttonVisit.AccessibleDescription = null;
            this.buttonVisit.AccessibleName = null;
            resources.ApplyResources(this.buttonVisit, "buttonVisit");
            this.buttonVisit.BackgroundImage = null;
            this.buttonVisit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonVisit.Font = null;
            this.buttonVisit.Name = "buttonVisit";
            this.buttonVisit.UseVisualStyleBackColor = true;
            this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
            // 
            // buttonContinue
            // 
            this.buttonContinue.AccessibleDescription = null;
            this.buttonContinue.AccessibleName = null;
            resources.ApplyResources(this.buttonContinue, "buttonContinue");
            this.buttonContinue.BackgroundImage = null;
            this.buttonContinue.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonContinue.Font = null;
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // buttonEnterLic
            // 
            this.buttonEnterLic.AccessibleDescription = null;
            this.buttonEnterLic.AccessibleName = null;
            resources.ApplyResources(this.buttonEnterLic, "buttonEnterLic");
            this.buttonEnterLic.BackgroundImage = null;
            this.buttonEnterLic.Font = null;
            this.buttonEnterLic.Name = "buttonEnterLic";
            this.buttonEnterLic.UseVisualStyleBackColor = true;
            this.buttonEnterLic.Click += new System.EventHandler(this.buttonEnterLic_Click);
            // 
            // buttonPurchase
            // 
            this.buttonPurchase.AccessibleDescription = null;
            this.buttonPurchase.AccessibleName = null;
            resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
            this.buttonPurchase.BackgroundImage = null;
            this.buttonPurchase.Font = null;
            this.buttonPurchase.Name = "buttonPurchase";
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            // 
            // TrialLicenceAlert
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.buttonPurchase);
            this.Controls.Add(this.buttonEnterLic);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.buttonVisit);
            this.Controls.Add(this.labelDayLeft);
            this.Controls.Add(this.progressDayUsed);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialLicenceAlert";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar progressDayUsed;
        private System.Windows.Forms.Label labelDayLeft;
        private System.Windows.Forms.Button buttonVisit;
        private System.Windows.Forms.Button buttonContinue;
        private System.Windows.Forms.Button buttonEnterLic;
        private System.Windows.Forms.Button buttonPurchase;
    }
}
