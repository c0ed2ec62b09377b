/*
 * Extends the screen-writer view so that, when ShowTextContextMenu is set, each context-menu
 * request also opens a text menu bound to this view at the clicked location.
 */
using NRichEdit;
using ZendeRel.Controls;																					/*IMPORT_ZENDEREL*/

namespace SyvoRa.Windows
{
    public class SWViewEx : MineTro.GUI.ScreenWriter.SWView
    {
        private bool _showTextContextMenu; 

        protected override void OnContextMenuEvent(ZendeRel.Controls.ContextMenuEventArgs cmea)
        {
            base.OnContextMenuEvent(cmea);

            // The flag starts false, so the extra menu appears only after a caller turns it on.
            if (ShowTextContextMenu)
            {
                TextMenuItem tmi = new TextMenuItem();

                tmi.TextView = this;
                tmi.Show(this, cmea.ControlLocation);
            }

        }

        public bool ShowTextContextMenu
        {
            get { return _showTextContextMenu; }
            set {
                if(_showTextContextMenu != value) {
                    _showTextContextMenu = value;
                }
            }
        }
    }
}
