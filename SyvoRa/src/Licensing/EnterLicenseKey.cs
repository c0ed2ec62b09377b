/*
 * A dialog that takes an owner name and a licence key, checks the key in three stages (serial
 * format, licence version, blacklist) and then stores it through LicenseUtil.SetLicenseKey. Save
 * stays disabled until both text boxes hold text. The dialog hides instead of closing, and callers
 * read DialogResult, which becomes OK only after a successful save.
 */
using System;
using System.Windows.Forms;


using DevComponents.DotNetBar;

using MineTro.Datas;
using MineTro.Utils;

using GNUstep.Foundation;

namespace SyvoRa.Licensing
{
	/// <summary>
	/// Prompt the user to enter his serial number
	/// </summary>
	public partial class EnterLicenseKey : Form
	{
		public EnterLicenseKey()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Disabled at start; HSomeText enables it once both boxes are non-empty. Filling the
			// owner name below does not enable it, because the key is still empty.
			buttonSave.Enabled = false;
			
			// Cancel is the default, so any way out other than a successful save reports Cancel.
			DialogResult = DialogResult.Cancel;
			
			textOwnerName.Text = LicenseUtil.LicenseInfo.Owner;
			
			buttonVisit.Text = string.Format(MsgStr.visitDistributor, LicenseUtil.Distributor.Name);
		}
		
		public void SetLicence(LicenseUtil.PurchaseResult pr)
		{
			// A null result leaves both fields unchanged, and an empty name or serial keeps the
			// text already in that box.
			if (pr == null) return;
			if (!string.IsNullOrEmpty(pr.Name)) textOwnerName.Text = pr.Name;
			if (!string.IsNullOrEmpty(pr.Serial)) textLicenceKey.Text = pr.Serial;
		}
		
		private void buttonSave_Click(object sender, EventArgs e)
		{
			using (LicenseManager licenceManager = new LicenseManager()) {
				licenceManager.Init();
				// Each failed check shows a message and returns, which leaves the dialog open with
				// Cancel as its result.
				if (!licenceManager.CheckSerialNumber(new NSString(textLicenceKey.Text))) 
				{
					MessageBoxEx.Show(MsgStr.InvalidLicenceKey, "MineTro");
					return;
				} 
				
				// A key that passes the serial check is still rejected when its version number is
				// below LicenseUtil.LicenceNumber.
				if (licenceManager.LicenseVersionNumber() < LicenseUtil.LicenceNumber) {
					MessageBoxEx.Show(MsgStr.OldLicenceKey, "MineTro");
					return;
				}
				
				var skinfo = SerialKeyInfo.GetLicense(textLicenceKey.Text);
				// Rejected if the exact typed text is in the shared key list or the parsed key
				// info is blacklisted.
				if (LicenseBlacklist.Shared.LicenceKeys.Contains(textLicenceKey.Text) || LicenseUtil.IsLicenseBlacklisted(skinfo)) {
					MessageBoxEx.Show(MsgStr.BlacklistedSerialWarning, MsgStr.InvalidLicenceKey);
					return;
				}
				
				try {
					if (LicenseUtil.SetLicenseKey(textLicenceKey.Text, textOwnerName.Text))
					{
						// Set before Hide so the caller sees success once the dialog is gone.
						DialogResult = DialogResult.OK;
						Hide();
						LicenseUtil.ShowRegisterEmail();
					} 
					else
					{
						MessageBoxEx.Show(MsgStr.InvalidLicenceKey, MsgStr.problem);
					}
				}
				catch (System.UnauthorizedAccessException)
				{
					// The dialog stays open here, so the user can retry after gaining the needed
					// rights.
					MessageBoxEx.Show(MsgStr.AdminPriviligesRequiredForNetworkLicense, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void buttonPurchase_Click(object sender, EventArgs e)
		{		
			SetLicence(LicenseUtil.ShowPurchaseWindow());
		}

		private void buttonVisit_Click(object sender, EventArgs e)
		{
			LicenseUtil.ShowVisitMineTro();
		}
		
		private void buttonExit_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Hide();
		}

		private void HSomeText(object sender, EventArgs e)
		{
			// Only the empty string counts as missing, so text made of spaces enables Save.
			buttonSave.Enabled = textLicenceKey.Text != "" && textOwnerName.Text != "";
		}
	}
}
