/*
 * Shows and edits the open map document's maximum text width: the checkbox turns the limit on or
 * off and the track control sets the width. UpdateUI copies the document's values into both
 * controls once the handle exists and after every save. The change handlers write back only when a
 * control differs from the document, so the change events that UpdateUI itself raises do not save
 * again.
 */
using System;
using System.Windows.Forms;
using MineTro.Datas;

namespace SyvoRa.Panels
{
    public partial class DocumentTextSettingsPanel : BasePanel {
        public DocumentTextSettingsPanel(IUIContext context) : base(context) {
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateUI();
        }

        private void UpdateUI()
        {
            if(IsMapDocNotNull()) {
                checkBoxConstrainTextMaximumWidth.Checked =
                        GetMapsDoc().TextMaxWidthSet();
                trackTextMaximumTextWidth.Value =
                        (decimal) GetMapsDoc().TextMaxWidth();
            }
        }

        private void trackTextMaximumTextWidth_ValueChanged(object sender, EventArgs e)
        {
            // For example, if the document holds 120 and the track is moved to 150, the values
            // differ, so the width and the checkbox state are written together.
            if(IsMapDocNotNull() && GetMapsDoc().TextMaxWidth() != (float) trackTextMaximumTextWidth.Value) {
                SaveToDocument();
            }
        }

        private void checkBoxConstrainTextMaximumWidth_CheckedChanged(object sender, EventArgs e)
        {
            if(IsMapDocNotNull() &&
                        GetMapsDoc().TextMaxWidthSet() !=
                        checkBoxConstrainTextMaximumWidth.Checked) {
                SaveToDocument();
            }
        }

        private void SaveToDocument()
        {
            GetMapsDoc().PublicSetTextMaxWidthTurnedOn(
                    (float) trackTextMaximumTextWidth.Value,
                    checkBoxConstrainTextMaximumWidth.Checked);
            UpdateUI();
        }
    }
}
