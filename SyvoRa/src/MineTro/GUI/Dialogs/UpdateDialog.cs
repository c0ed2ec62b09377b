using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using MineTro.Utils;

namespace MineTro.GUI.Dialogs
{
    /// <summary>
    /// Asks the update service for the latest version of a product and offers its download.
    /// The service is the address in the setting "UpdateUrl" (default: this machine); for
    /// product P it answers {UpdateUrl}P.txt with the latest version on the first line and the
    /// download address on the second.
    /// </summary>
    public class UpdateDialog : Form
    {
        readonly Label message = new Label();
        readonly Button download = new Button();
        readonly Button close = new Button();
        string downloadUrl;

        public UpdateDialog()
        {
            Text = "Check for update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            message.SetBounds(12, 12, 336, 54);
            download.Text = "Download";
            download.SetBounds(176, 74, 84, 26);
            download.Click += delegate { Shell.OpenWebBrowser(downloadUrl); Close(); };
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(266, 74, 84, 26);
            Controls.AddRange(new Control[] { message, download, close });
            CancelButton = close;
        }

        public static string ServiceUrl
        {
            get { return ConfigurationManager.AppSettings["UpdateUrl"] ?? "http://localhost/MineTro/update/"; }
        }

        /// <summary>
        /// Returns true when a newer version exists. With showDialog the result is shown in any
        /// case (newer version, up to date, or service not reachable); without it only a newer
        /// version is shown.
        /// </summary>
        public bool CheckForUpdate(Version current, string product, bool showDialog)
        {
            string url = ServiceUrl + product + ".txt";
            Version latest = null;
            try
            {
                using (WebClient client = new WebClient())
                {
                    string[] lines = client.DownloadString(url).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    latest = new Version(lines[0].Trim());
                    downloadUrl = lines.Length > 1 ? lines[1].Trim() : null;
                }
            }
            catch (Exception exc)
            {
                if (!(exc is WebException || exc is FormatException || exc is ArgumentException || exc is IndexOutOfRangeException))
                    throw;
                message.Text = string.Format("The update service at {0} could not be reached:\r\n{1}", url, exc.Message);
            }
            bool newer = latest != null && latest > current;
            if (latest != null)
                message.Text = newer ? string.Format("{0} {1} is available (you have {2}).", product, latest, current)
                                     : string.Format("{0} {1} is up to date.", product, current);
            download.Visible = newer && !string.IsNullOrEmpty(downloadUrl);
            if (showDialog || newer)
                ShowDialog();
            return newer;
        }
    }
}
