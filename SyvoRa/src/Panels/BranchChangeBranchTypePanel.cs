/*
 * Turns a pick in the branch style control into a branch-type change on the current map. The
 * constructor builds the controls, then sets the background colour and the checkbox text.
 * InitializeComponent wires the control's BranchTypeSelected event to the handler. The handler
 * converts the event to a graphic class number, applies it to each selected branch, can also store
 * it on the maps document, and then calls OnWorkDone.
 */
using System;
using System.Windows.Forms;
using ZendeRel;

namespace SyvoRa.Panels
{
    /// <summary>
    /// Applies the picked branch type to every selected branch and, when the box is ticked, also
    /// stores it as the document default.
    /// </summary>
    public class BranchChangeBranchTypePanel : BasePanel
    {
        System.ComponentModel.IContainer components;
        private BranchStyleControl branchStyleControl;
        private CheckBox checkMakeDefault;

        public BranchChangeBranchTypePanel(IUIContext context)
            : base(context)
        {
            // Must run before the next two lines, which read the check box that
            // InitializeComponent creates.
            this.InitializeComponent();
            this.BackColor = ControlUserSettings.Instance.DefaultContainerBackgroundColor;
            // Replaces the fixed text set in InitializeComponent.
            this.checkMakeDefault.Text = MsgStr.MakeThisTheDefault;
        }



        void branchStyleControl_SelectedBranchTypeChanged(object sender, BranchTypeSelectionChangedEventArgs e)
        {
            // An Undefined pick changes nothing, but the panel still reports that its work is
            // done.
            if (e.SelectedBranchType != BranchTypes.Undefined)
            {
                var map = this.Context.GetCurrentMap();
                if (map != null)
                {
                    foreach (MineTro.Datas.NMMapBranch b in map.SelectedBranches())
                    {
                        // The number applied comes from GetGRAPHIC_CLASS on the event, not from
                        // SelectedBranchType, which is only used for the Undefined check.
                        b.PublicChangeToBranchType((int)e.GetGRAPHIC_CLASS());
                    }

                    // The default is written only if a map is open, even when the box is ticked.
                    if (this.checkMakeDefault.Checked)
                    {
                        // Stores the same number that was just applied to the branches, so new
                        // branches can start from it.
                        this.Context.GetMapsDocument().SetMDGraphicClassIdentifier((int)e.GetGRAPHIC_CLASS());
                    }
                }
            }
            OnWorkDone();
        }




        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.branchStyleControl = new SyvoRa.Panels.BranchStyleControl();
            this.checkMakeDefault = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // branchStyleControl
            // 
            this.branchStyleControl.AutoSize = true;
            this.branchStyleControl.BackColor = System.Drawing.Color.Transparent;
            this.branchStyleControl.BranchType = SyvoRa.Panels.BranchTypes.Undefined;
            this.branchStyleControl.Location = new System.Drawing.Point(0, 3);
            this.branchStyleControl.Name = "branchStyleControl";
            this.branchStyleControl.ShowBPSIndicator = false;
            this.branchStyleControl.ShowSiblingsImages = false;
            this.branchStyleControl.Size = new System.Drawing.Size(189, 47);
            this.branchStyleControl.TabIndex = 0;
            this.branchStyleControl.BranchTypeSelected += new System.EventHandler<SyvoRa.Panels.BranchTypeSelectionChangedEventArgs>(this.branchStyleControl_SelectedBranchTypeChanged);
            // 
            // checkMakeDefault
            // 
            this.checkMakeDefault.AutoSize = true;
            this.checkMakeDefault.Checked = true;
            this.checkMakeDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkMakeDefault.Location = new System.Drawing.Point(3, 51);
            this.checkMakeDefault.Name = "checkMakeDefault";
            this.checkMakeDefault.Size = new System.Drawing.Size(125, 17);
            this.checkMakeDefault.TabIndex = 5;
            this.checkMakeDefault.Text = "Make this the default";
            this.checkMakeDefault.UseVisualStyleBackColor = true;
            // 
            // BranchChangeBranchTypePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.checkMakeDefault);
            this.Controls.Add(this.branchStyleControl);
            this.Name = "BranchChangeBranchTypePanel";
            this.Size = new System.Drawing.Size(194, 73);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
