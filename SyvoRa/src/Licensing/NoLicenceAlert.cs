/*
 * Shows a modal prompt for when no licence is present and reports the user's answer as a
 * UserChoice. AskUser resets the stored choice, shows the form with ShowDialog, and returns
 * whatever a button handler stored before it hid the form. The purchase and new-licence buttons
 * open EnterLicenseKey and record Licensed only when that dialog returns OK; any other result
 * leaves this prompt open. Demo and Exit record their choice and hide the form at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using fenroTix.LicenseControlLibrary;

namespace SyvoRa.Licensing
{
    public class NoLicenceAlert : System.Windows.Forms.Form
    {
        public enum UserChoice { Quit, Demo, Licensed }
        /// <summary>
        /// Holds the answer that AskUser returns; each button handler writes it before hiding the
        /// form.
        /// </summary>
        private UserChoice choice = UserChoice.Quit;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonNewLicense;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button butDemo;
        private System.Windows.Forms.Button buttonPurchase;

        #region Windows Forms Designer Generated Code

        public NoLicenceAlert()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        public UserChoice AskUser()
        {
            // Reset on every call so a reused form never returns an earlier answer; closing the
            // window without a button leaves Quit.
            choice = UserChoice.Quit;
            // Hiding the form in a handler ends this modal ShowDialog, so control comes back here
            // with choice already set.
            ShowDialog();
            return choice;
        }

        private void buttonPurchase_Click(object sender, System.EventArgs e)
        {
            using (EnterLicenseKey frm = new EnterLicenseKey())
            {
                // The result of the purchase window is handed to the key entry form before it is
                // shown.
                frm.SetLicence(LicenseUtil.ShowPurchaseWindow());
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.choice = UserChoice.Licensed;
                    this.Hide();
                }
            }
        }

        private void buttonNewLicense_Click(object sender, System.EventArgs e)
        {
            using (EnterLicenseKey frm = new EnterLicenseKey())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.choice = UserChoice.Licensed;
                    this.Hide();
                }
            }
        }

        private void butDemo_Click(object sender, EventArgs e)
        {
            this.choice = UserChoice.Demo;
            this.Hide();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Exit is also the form's CancelButton, so pressing Escape runs this handler too and
            // yields Quit.
            this.choice = UserChoice.Quit;
            this.Hide();
        }

         /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoLicenceAlert));
            this.label1 = new System.Windows.Forms.Label();
            this.buttonNewLicense = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.butDemo = new System.Windows.Forms.Button();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonNewLicense
            // 
            resources.ApplyResources(this.buttonNewLicense, "buttonNewLicense");
            this.buttonNewLicense.Name = "buttonNewLicense";
            this.buttonNewLicense.UseVisualStyleBackColor = true;
            this.buttonNewLicense.Click += new System.EventHandler(this.buttonNewLicense_Click);
            // 
            // buttonExit
            // 
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // butDemo
            // 
            resources.ApplyResources(this.butDemo, "butDemo");
            this.butDemo.Name = "butDemo";
            this.butDemo.UseVisualStyleBackColor = true;
            this.butDemo.Click += new System.EventHandler(this.butDemo_Click);
            // 
            // buttonPurchase
            // 
            resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
            this.buttonPurchase.Name = "buttonPurchase";
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            // 
            // NoLicenceAlert
            // 
            this.AcceptButton = this.buttonPurchase;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonExit;
            this.Controls.Add(this.buttonPurchase);
            this.Controls.Add(this.butDemo);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonNewLicense);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoLicenceAlert";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}
		#endregion

        #endregion
    }


}
