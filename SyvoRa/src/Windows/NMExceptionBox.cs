/*
 * Extends the exception dialog with a button that tries to save each open document form.
 */
using System;
using System.Windows.Forms;
using NMEditor;
using MineTro.GUI.Dialogs;


namespace SyvoRa.Windows
{
	public partial class NMExceptionBox : MineTro.GUI.Dialogs.ExceptionBox
	{
        #region Constructors
        public NMExceptionBox()
		{
			InitializeComponent();
		}
		#endregion

        private void buttonSaveDocuments_Click(object sender, EventArgs e)
        {
            // Each form is handled on its own. If saving throws, an error box is shown and the
            // loop moves on to the next form. A success box appears only when SaveAs returns true.
            foreach (DocumentForm doc in Program.GetForms())
            {
                try
                {
                    if(doc.SaveAs())
                        DevComponents.DotNetBar.MessageBoxEx.Show(MsgStr.SaveFileSuccess, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(MsgStr.SaveFileFail, MsgStr.SaveFileFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
	}
}
