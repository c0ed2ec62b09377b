using System;
using System.Drawing;
using System.Windows.Forms;

namespace MineTro.GUI.Dialogs
{
    /// <summary>
    /// Reports an unexpected error: a message, the details of the exception and an OK button.
    /// Subclasses add their own buttons (e.g. saving the open documents).
    /// </summary>
    public class ExceptionBox : Form
    {
        protected Button okButton;
        readonly Label message = new Label();
        readonly TextBox details = new TextBox();
        Exception exception;

        public ExceptionBox()
        {
            Text = Application.ProductName;
            ClientSize = new Size(480, 300);
            StartPosition = FormStartPosition.CenterScreen;
            message.Text = "An unexpected error occurred. You may save your documents before the program ends.";
            message.SetBounds(12, 12, 456, 36);
            message.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            details.Multiline = true;
            details.ReadOnly = true;
            details.ScrollBars = ScrollBars.Both;
            details.WordWrap = false;
            details.SetBounds(12, 52, 456, 200);
            details.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            okButton = new Button();
            okButton.Name = "okButton";
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(388, 264, 80, 26);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.AddRange(new Control[] { message, details, okButton });
            AcceptButton = okButton;
        }

        /// <summary>
        /// The error shown; its full text goes into the details box.
        /// </summary>
        public Exception Exception
        {
            get { return exception; }
            set
            {
                exception = value;
                details.Text = value == null ? "" : value.ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
            }
        }
    }
}
