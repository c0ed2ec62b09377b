using System;
using System.Diagnostics;
using System.Windows.Forms;
using MineTro.Utils.Logging;

namespace MineTro.Utils
{
    /// <summary>
    /// Hands files, web pages and mails to the desktop's handlers. ExecuteShell lets a failure
    /// reach its caller, which shows its own message; OpenWebBrowser and EMail show the address
    /// themselves when no handler exists (Mono without a desktop throws Win32Exception).
    /// </summary>
    public static class Shell
    {
        public static void ExecuteShell(string command)
        {
            ProcessStartInfo info = new ProcessStartInfo(command);
            info.UseShellExecute = true;
            using (Process.Start(info)) { }
        }

        public static void OpenWebBrowser(string url)
        {
            Open(url, "Unable to open the web browser. Please visit:\r\n" + url);
        }

        internal static void Open(string target, string failureMessage)
        {
            try
            {
                ExecuteShell(target);
            }
            catch (Exception exc)
            {
                Logger.Shared.Log(LogSeverity.Warning, exc);
                MessageBox.Show(failureMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }

    public static class EMail
    {
        /// <summary>
        /// Opens the mail program with a new message through a mailto: link.
        /// </summary>
        public static void CreateNewEMailMessage(string to, string subject, string body)
        {
            string url = string.Format("mailto:{0}?subject={1}&body={2}", to, Uri.EscapeDataString(subject ?? ""), Uri.EscapeDataString(body ?? ""));
            Shell.Open(url, string.Format("Unable to open the mail program. Please write to {0}:\r\n\r\n{1}", to, body));
        }
    }

    public static class StringManipulator
    {
        /// <summary>
        /// Turns line breaks and tabs into single spaces; with trim, the ends are trimmed too.
        /// </summary>
        public static string FlattenString(string text, bool trim)
        {
            if (text == null)
                return null;
            System.Text.StringBuilder b = new System.Text.StringBuilder(text.Length);
            foreach (char ch in text)
            {
                bool space = ch == '\r' || ch == '\n' || ch == '\t' || ch == '\u2028' || ch == '\u2029';
                if (!space)
                    b.Append(ch);
                else if (b.Length == 0 || b[b.Length - 1] != ' ')
                    b.Append(' ');
            }
            return trim ? b.ToString().Trim() : b.ToString();
        }
    }
}
