using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace MineTro.GUI.Tutor
{
    /// <summary>
    /// Shows the tutorial. Its text comes from the address in the setting "TutorUrl" (default:
    /// this machine); LoadData lets a WebException reach the caller, which reports it.
    /// </summary>
    public class TutorWindow : Form
    {
        readonly TextBox text = new TextBox();

        public TutorWindow()
        {
            Text = "Tutor";
            ClientSize = new Size(360, 420);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            Controls.Add(text);
        }

        public static string DataUrl
        {
            get { return ConfigurationManager.AppSettings["TutorUrl"] ?? "http://localhost/MineTro/tutor.txt"; }
        }

        public void LoadData()
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;
                text.Text = client.DownloadString(DataUrl).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }
        }

    }
}
