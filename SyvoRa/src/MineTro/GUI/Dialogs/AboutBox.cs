using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MineTro.GUI.Dialogs
{
    /// <summary>
    /// Shows the product's name, version and copyright.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);
            // GetEntryAssembly returns null when there is no managed entry point, so the current
            // assembly is used then.
            Assembly a = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            object[] c = a.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            Label info = new Label();
            info.Text = string.Format("{0}\r\nVersion {1}\r\n{2}", Application.ProductName, Application.ProductVersion,
                c.Length > 0 ? ((AssemblyCopyrightAttribute)c[0]).Copyright : "");
            info.SetBounds(12, 12, 296, 70);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(228, 92, 80, 26);
            Controls.AddRange(new Control[] { info, ok });
            AcceptButton = CancelButton = ok;
        }
    }
}
