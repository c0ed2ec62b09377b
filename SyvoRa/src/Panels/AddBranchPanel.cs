/*
 * Hosts a branch style picker and a "make default" checkbox, and acts when a defined branch type
 * is picked: it either creates branches on the current map or, in BPS mode, passes the choice to
 * the current view. BPSMode and Siblings keep no state of their own. They read and write the
 * picker's ShowBPSIndicator and ShowSiblingsImages, so the picker's display always matches the
 * panel's mode.
 */
using System.Windows.Forms;
using MineTro.Datas;

namespace SyvoRa.Panels
{
    public partial class AddBranchPanel : BasePanel
    {
        public AddBranchPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();
            checkMakeDefault.Text = MsgStr.MakeThisTheDefault;
        }

        #region Event Handlers
        /// <summary>
        /// Does nothing if there is no current map or the picked type is Undefined. When the
        /// checkbox is ticked, the chosen graphic class is first saved as the document default,
        /// whichever path follows.
        /// </summary>
        private void branchStyleControl_SelectedBranchTypeChanged(object sender, BranchTypeSelectionChangedEventArgs e)
        {
            NMMap currMap = Context.GetCurrentMap();
            if (currMap == null)
            {
                return;
            }
            if (e.SelectedBranchType != BranchTypes.Undefined)
            {
                if (checkMakeDefault.Checked)
                {
                    Context.GetMapsDocument().SetMDGraphicClassIdentifier((int)e.GetGRAPHIC_CLASS());
                }
                if (BPSMode)
                {
                    // In BPS mode OnWorkDone runs before the view suggests the branch. The create
                    // path calls it only after the sibling or child branches have been made.
                    OnWorkDone();
                    Context.CurrentView.SuggestBranch(Siblings);
                }
                else
                {
                    if (Siblings)
                    {
                        currMap.PublicCreateSiblingsOfTypeCustomBranchName((int)e.GetGRAPHIC_CLASS(), null);
                    }
                    else
                    {
                        currMap.PublicCreateChildrenOfTypeCustomBranchName((int)e.GetGRAPHIC_CLASS(), null);
                    }
                    OnWorkDone();
                }
            }
        }
        #endregion

        #region Properties
        public bool BPSMode
        {
            get
            {
                return branchStyleControl.ShowBPSIndicator;
            }
            set
            {
                branchStyleControl.ShowBPSIndicator = value;
            }
        }

        public bool Siblings
        {
            get
            {
                return branchStyleControl.ShowSiblingsImages;
            }
            set
            {
                branchStyleControl.ShowSiblingsImages = value;
            }
        }
        #endregion

    
    }
}
