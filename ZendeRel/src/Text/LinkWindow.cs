using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Text
{
    /// <summary>
    /// Asks for the link of the selected text of a <see cref="TextView"/>. With no selection the
    /// link itself is inserted as the linked text.
    /// </summary>
    public class LinkWindow : Form
    {
        private readonly TextBox linkBox = new TextBox();
        private readonly Button ok = new Button(), remove = new Button(), cancel = new Button();

        public LinkWindow()
        {
            Text = "Link";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 80);
            Label label = new Label();
            label.Text = "Link:";
            label.AutoSize = true;
            label.Location = new Point(10, 14);
            linkBox.Bounds = new Rectangle(50, 10, 300, 20);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Bounds = new Rectangle(110, 45, 75, 25);
            remove.Text = "Remove";
            remove.DialogResult = DialogResult.Abort;
            remove.Bounds = new Rectangle(192, 45, 75, 25);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Bounds = new Rectangle(275, 45, 75, 25);
            Controls.AddRange(new Control[] { label, linkBox, ok, remove, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the link of the view's selection for editing and sets it, or removes it.</summary>
        public void ShowSetLink(TextView view)
        {
            if (view == null) return;
            object link = view.Link;
            linkBox.Text = link == null ? "" : link.ToString();
            remove.Enabled = link != null;
            DialogResult result = ShowDialog(view.FindForm());
            if (result == DialogResult.Abort)
                view.Link = null;
            else if (result == DialogResult.OK)
                SetLink(view, linkBox.Text.Trim());
        }

        internal static void SetLink(TextView view, string link)
        {
            if (link.Length > 0 && view.SelectionLength == 0)
            {
                int start = view.SelectionStart;
                view.ReplaceSelection(link);
                view.Select(start, link.Length);
            }
            view.Link = link.Length == 0 ? null : link;
        }
    }
}

namespace ZendeRel.Text.Dialogs
{
    // The dialogs of the text editor are in ZendeRel.Text (LinkWindow); callers import this namespace.
    internal static class NamespaceDoc
    {
    }
}
