/*
 * Builds a fixed-size licence dialog from the state that LicenseUtil holds. Its label shows a demo
 * or unlicensed notice, then the owner and the serial. When parsed serial details exist, it adds
 * the licence type and one line per module. GetStringModuleInfo supplies each module's name and
 * state, and it is public, so other code can call it too.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SyvoRa.Licensing
{
    /// <summary>
    /// Shows the stored licence: owner, serial, licence type and each module with its time limit.
    /// </summary>
    public class DisplayLicense : Form
    {
        public DisplayLicense()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 190);

            LicenseInfo info = LicenseUtil.LicenseInfo;
            StringBuilder text = new StringBuilder();
            // A licensed copy gets an empty first line; the TrimStart applied to the label text
            // removes it, so the owner line comes first.
            text.AppendLine(LicenseUtil.LicenseMode == LicenseMode.Licensed ? "" : (LicenseUtil.LicenseMode == LicenseMode.Demo ? MsgStr.Demo : MsgStr.Unlicensed));
            text.AppendLine("Owner: " + info.Owner);
            // Without parsed serial details, the raw licence key is shown instead of the serial
            // text.
            text.AppendLine("Serial Number: " + (info.SerialKeyInfo == null ? info.LicenseKey : info.SerialKeyInfo.SerialText));
            if (info.SerialKeyInfo != null)
            {
                text.AppendLine("Licence Type: " + info.SerialKeyInfo.LicenceType);
                // Visits every module index from APP_BASE through SCREEN_WRITING inclusive;
                // GetStringModuleInfo uses the same index on the serial's module arrays.
                for (int module = SerialKeyInfo.APP_BASE; module <= SerialKeyInfo.SCREEN_WRITING; module++)
                {
                    string name, time;
                    GetStringModuleInfo(info.SerialKeyInfo, module, out name, out time);
                    // Trim drops the trailing space left when the time string is empty, as it is
                    // for a held module with no time limit.
                    text.AppendLine(String.Format("{0} {1}", name, time).Trim());
                }
            }
            Label label = new Label();
            label.SetBounds(12, 12, 356, 130);
            label.Text = text.ToString().TrimStart();
            Button ok = new Button();
            ok.SetBounds(288, 155, 80, 25);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            // The single OK button closes the dialog on both Enter and Escape.
            AcceptButton = CancelButton = ok;
            Controls.Add(label);
            Controls.Add(ok);
        }

        /// <summary>
        /// The module's name and its state: "Unlicensed" when the serial lacks it, the expiry
        /// date when it is time-limited, else nothing.
        /// </summary>
        public static void GetStringModuleInfo(SerialKeyInfo info, int module, out string name, out string time)
        {
            // Any index other than SAVE_PRINT and SCREEN_WRITING is named after the product.
            switch (module)
            {
                case SerialKeyInfo.SAVE_PRINT: name = MsgStr.SaveAndPrint; break;
                case SerialKeyInfo.SCREEN_WRITING: name = MsgStr.ScreenWriting; break;
                default: name = Application.ProductName; break;
            }
            // A module the serial lacks reads Unlicensed whatever its time limit; an expiry date
            // appears only for held modules.
            if (!info.HasModule[module])
                time = MsgStr.Unlicensed;
            else if (info.IsModuleTimeLimited[module])
                time = info.ModuleTimeLimit[module].ToShortDateString();
            else
                time = "";
        }
    }
}
