/*
 * Modal dialog that shows how many of 30 trial days remain and lets the user continue the trial,
 * buy a licence or enter a key. Confirm fills the progress bar and label, shows the form and
 * returns whatever choice the buttons recorded. Each button that ends the dialog sets uChoice and
 * hides the form, which closes the modal loop.
 */
using System;
using System.Windows.Forms;

using SyvoRa.Licensing;

namespace SyvoRa.Licensing
{
    public partial class TrialLicenceAlert : Form
    {
        public TrialLicenceAlert()
        {
            InitializeComponent();
            this.buttonVisit.Text = String.Format(MsgStr.visitDistributor, LicenseUtil.Distributor.Name);
        }
        private UserChoice uChoice;
        public UserChoice Confirm()
        {
            // For example, 12 days used gives 18; 40 used gives -10, which is clamped to Minimum
            // because the ProgressBar throws on out-of-range values. The label still shows the
            // unclamped number.
            int val = 30 - LicenseUtil.LicenseInfo.TrialDayUsed;
            if (val < progressDayUsed.Minimum)
                val = progressDayUsed.Minimum;
            if (val > progressDayUsed.Maximum)
                val = progressDayUsed.Maximum;
            progressDayUsed.Value = val;
            labelDayLeft.Text = String.Format(MsgStr.XXDayLeft, 30 - LicenseUtil.LicenseInfo.TrialDayUsed);
            // Trial is the default, so closing the window any other way counts as continuing the
            // trial.
            uChoice = UserChoice.Trial;
            ShowDialog();
            return uChoice;
        }
        public enum UserChoice
        {
            Trial,
            Licensed
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            uChoice = UserChoice.Trial;
            this.Hide();
        }

        private void buttonPurchase_Click(object sender, EventArgs e)
        {
            using (EnterLicenseKey v = new EnterLicenseKey())
            {
                // The result of the purchase window pre-fills the key dialog; only OK marks the
                // user as licensed, and cancelling leaves this alert open.
                v.SetLicence(LicenseUtil.ShowPurchaseWindow());
                if (v.ShowDialog() == DialogResult.OK)
                {
                    uChoice = UserChoice.Licensed;
                    this.Hide();
                }
            }
        }
        private void buttonEnterLic_Click(object sender, EventArgs e)
        {
            using (EnterLicenseKey v = new EnterLicenseKey())
            {
                if (v.ShowDialog() == DialogResult.OK)
                {
                    uChoice = UserChoice.Licensed;
                    this.Hide();
                }
            }
        }

        private void buttonVisit_Click(object sender, EventArgs e)
        {
            LicenseUtil.ShowVisitMineTro();
        }
    }
}
