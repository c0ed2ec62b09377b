/*
 * Provides four buttons that move the selected graphics on the current map to the front, to the
 * back, or one level either way. UpdateUI enables the whole panel only when some selected
 * graphic's branch has linked graphics; it runs at construction and on every selection change.
 * Each button calls the matching map method and then OnWorkDone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MineTro.Datas;
using System.Collections; 
using MineTro.GUI; 
using ZendeRel;																				/*IMPORT_ZENDEREL*/

namespace SyvoRa.Panels
{
	/// <summary>
	/// A panel that changes the drawing order of the selected graphics on the map.
	/// </summary>
	public partial class GraphicZOrderControl : BasePanel
	{
        public GraphicZOrderControl(IUIContext context) : base(context)
        {
            InitializeComponent();
            UpdateUI();

            SetupTooltips();
        }

        private void SetupTooltips()
        {
            ToolTipManager toolTipManager = ToolTipManager.Shared;
            toolTipManager.SetToolTip(this.buttonXBase1LevelToBack, DefaultTooltips.GraphicMoveToBack1Level);
            toolTipManager.SetToolTip(this.buttonXBase1LevelToFront, DefaultTooltips.GraphicMoveToFront1Level);
            toolTipManager.SetToolTip(this.buttonXBaseBringToFront, DefaultTooltips.GraphicBringToFront);
            toolTipManager.SetToolTip(this.buttonXBaseSendToBack, DefaultTooltips.GraphicSendToBack);
        }

		/// <summary>
		/// The base handling runs before the panel decides again whether it can be used.
		/// </summary>
		protected override void OnSelectionChanged()
		{
			base.OnSelectionChanged(); 
			UpdateUI(); 
		}
		
		/// <summary>
		/// Stops at the first selected graphic whose branch has any linked graphics; with no map,
		/// no selection, or only branches without linked graphics, the panel is disabled.
		/// </summary>
		private void UpdateUI()
		{
			bool setEnabled = false; 
			if(Context != null && Context.GetCurrentMap() != null  ){
				if(Context.GetCurrentMap().SelectedGraphics().Count() > 0) {
					foreach(NMGraphic g in (IEnumerable)Context.GetCurrentMap().SelectedGraphics()){
						if(g.Branch().LinkedGraphics().Count() > 0) {
							setEnabled = true;
							break; 
						}
					}
				}
			}
			this.Enabled = setEnabled; 
		}

        private void buttonXBaseBringToFront_Click(object sender, EventArgs e)
        {
            if (Context != null && Context.GetCurrentMap() != null)
            {
                Context.GetCurrentMap().PublicMoveSelectedGraphicsToFront(); 
            }
            // OnWorkDone runs even when there is no map to act on.
            OnWorkDone(); 
        }

        private void buttonXBase1LevelToFront_Click(object sender, EventArgs e)
        {
            if (Context != null && Context.GetCurrentMap() != null)
            {
                Context.GetCurrentMap().PublicMoveSelectedGraphicsForward(); 
            }
            OnWorkDone();
        }

        private void buttonXBase1LevelToBack_Click(object sender, EventArgs e)
        {
            if (Context != null && Context.GetCurrentMap() != null)
            {
                Context.GetCurrentMap().PublicMoveSelectedGraphicsBack(); 
            }
            OnWorkDone();
        }

        private void buttonXBaseSendToBack_Click(object sender, EventArgs e)
        {
            if (Context != null && Context.GetCurrentMap() != null)
            {
                Context.GetCurrentMap().PublicMoveSelectedGraphicsToBack(); 
            }
            OnWorkDone();
        }
	}
}
