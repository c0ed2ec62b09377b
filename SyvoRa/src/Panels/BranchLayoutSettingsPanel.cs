/*
 * Shows and edits the line width, line style, connection line style and rounded-corner settings of
 * the map's selected branches, and offers an auto-arrange action for them. UpdateUI reads every
 * selected branch and reduces each setting to one shared value, or to a fallback when the branches
 * disagree. It then pushes the results into the controls. Each control handler writes its new
 * value to all selected branches and then calls UpdateUI, so the controls show what the branches
 * now hold. The _isUpdating flag, set while UpdateUI runs, stops the handlers that fire on those
 * programmatic control changes from writing back to the branches.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using SyvoRa.Panels;

namespace SyvoRa.Panels
{
    public partial class BranchLayoutSettingsPanel : BasePanel
    {
        /// <summary>
        /// True only while UpdateUI assigns control values; every change handler checks it and does
        /// nothing, so a refresh never rewrites the branches.
        /// </summary>
        private bool _isUpdating;

        public BranchLayoutSettingsPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();

            // The combos exist only after InitializeComponent, so their item lists are loaded
            // after it.
            lineStyleComboConnection.LoadData();
            lineStyleComboLine.LoadData();
        }

        public override void OnSet()
        {
            base.OnSet();
            // Refreshes the controls whenever the panel is set, so they match the current
            // selection.
            UpdateUI();
        }

        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            UpdateUI();
        }

        private void UpdateUI()
        {
            _isUpdating = true;
            
            // The finally block clears the flag even if reading a branch throws; otherwise every
            // handler would stay silenced.
            try
            {
                if (GetMap() == null || GetMap().SelectedBranches() == null || GetMap().SelectedBranches().Count() == 0)
                {
                    // With no map or an empty selection the whole panel is disabled, and the
                    // controls keep whatever values they last had.
                    Enabled = false;
                }
                else
                {
                    Enabled = true;

                    // Line widths etc

                    bool latestWidthsEqual = true;
                    bool latestLineStylesEqual = true;
                    // Unlike the other flags this starts false. It becomes true once a selected
                    // branch has a connection graphic that is not an NMTitleConnection, and its
                    // final value enables the connection style combo.
                    bool latestConnLinesEqual = false;
                    bool latestConnLineStylesEqual = true;

                    // -1 means no value seen yet: the first matching branch supplies the reference
                    // value, and later branches only compare against it.
                    float width = -1;
                    int lineStyle = -1;
                    int connLineStyle = -1;

                    // Rectangle rounded corners

                    bool latestCornerAmountsEqual = true;
                    bool everythingIsRectangles = true;
                    // Stays true only while no rounded rectangle has been seen; together with
                    // everythingIsRectangles it picks the checkbox state at the end.
                    bool latestCornersEqual = true;

                    float cornerAmount = -1;
                    
                    foreach (NMMapBranch b in GetMap().SelectedBranches())
                    {
                        //
                        // Line width, style & connection line styles
                        //

                        NMGraphic graphic = b.MainGraphic();

                        if (graphic.CanDrawStroke() == true)
                        {
                            // Once a mismatch clears the flag it is never set again, so later
                            // branches are skipped. For example, widths 2, 2, 3 end with the flag
                            // false.
                            if (latestWidthsEqual == true)
                            {
                                if (width == -1)
                                    width = graphic.StrokeWidth();
                                else
                                    latestWidthsEqual = (width == graphic.StrokeWidth());
                            }

                            if (latestLineStylesEqual == true)
                            {
                                if (lineStyle == -1)
                                    lineStyle = graphic.StrokeStyle();
                                else
                                    latestLineStylesEqual = (lineStyle == graphic.StrokeStyle());
                            }
                        }

                        if (b.ConnectionGraphic() != null)
                        {
                            // Title connections do not count toward enabling the combo, so a
                            // selection whose only connections are title connections leaves it
                            // disabled.
                            if (latestConnLinesEqual == false && !(b.ConnectionGraphic() is NMTitleConnection))
                                latestConnLinesEqual = true;

                            if (latestConnLinesEqual == true)
                            {
                                if (latestConnLineStylesEqual == true)
                                {
                                    if (connLineStyle == -1)
                                        connLineStyle = b.ConnectionGraphic().StrokeStyle();
                                    else
                                        latestConnLineStylesEqual = (connLineStyle == b.ConnectionGraphic().StrokeStyle());
                                }
                            }
                        }

                        //
                        // Rounded corners
                        //

                        if (graphic is NMRectangle)
                        {
                            // Corner settings are gathered only from rectangle graphics; any other
                            // graphic just marks the selection as not all rectangles.
                            CORNER corner = (CORNER)graphic.CornerMode();
                            
                            if (corner == CORNER.RoundedCorner)
                            {
                                if (latestCornerAmountsEqual == true)
                                {
                                    // Any rounded rectangle moves the checkbox to Checked or
                                    // Indeterminate, and square rectangles seen later never undo
                                    // this.
                                    latestCornersEqual = false;

                                    if (cornerAmount == -1)
                                        cornerAmount = graphic.CornerAmount();
                                    else
                                        latestCornerAmountsEqual = (cornerAmount == graphic.CornerAmount());
                                }
                            }
                        }
                        else
                            everythingIsRectangles = false;
                    }

                    //
                    // Set the UI to the values we currently have
                    //

                    trackTextLineWidth.Value = (decimal)(latestWidthsEqual == true ? width : NMPreferences.cls_LineWidth());
                    // Disagreeing line styles fall back to style value 1, and disagreeing widths
                    // fall back to the preference's default line width.
                    lineStyleComboLine.SelectedLine = (NM_LINE)(latestLineStylesEqual == true ? lineStyle : 1);
              
                    lineStyleComboConnection.Enabled = latestConnLinesEqual;
                    lineStyleComboConnection.SelectedLine = (NM_LINE)(latestConnLineStylesEqual == true ? connLineStyle : 1);
                    // Unchecked when no rounded rectangle was found; Checked when one was and
                    // every selected graphic is a rectangle; otherwise Indeterminate. For example,
                    // a rounded rectangle plus an oval gives Indeterminate, while a rounded and a
                    // square rectangle give Checked.
                    checkBoxRectangleRoundedCorners.CheckState = latestCornersEqual == true ? CheckState.Unchecked : everythingIsRectangles == true ? CheckState.Checked : CheckState.Indeterminate;
                    // Shows the shared corner amount only if at least one rounded rectangle was
                    // seen and all the amounts seen agreed; otherwise shows the preference's
                    // default corner amount.
                    trackTextRadius.Value = (decimal)(latestCornerAmountsEqual == true && cornerAmount != -1 ? cornerAmount : NMPreferences.cls_RectCornerAmount());
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }

        private void buttonAutoArrangeSelectedBranches_Click(object sender, EventArgs e)
        {
            if (GetMap() != null &&
                GetMap().SelectedBranches() != null)
            {
                var selectedBranches = GetMap().SelectedBranches();
                var rootBranch = GetMap().Root();

                if (selectedBranches.ContainsObject(rootBranch))
                {
                    // Root can't be moved, but the whole tree can be automatically arranged if nudge is pressed.
                    var tempSelection = NSArray.cls_ArrayWithObject(rootBranch) as NSArray;
                    // Only the root is passed in place of the selection, so the layout starts from
                    // the root, with the flag false.
                    GetMap().PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(tempSelection, false);
                }
                else
                {
                    // Without the root, the actual selection is laid out with the flag true.
                    GetMap().PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(selectedBranches, true);
                }

                // Called after either layout path has run.
                OnWorkDone();
            }
        }

        private void trackTextLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating == false && IsMapNotNull() == true)
            {
                foreach (NMMapBranch b in GetMap().SelectedBranches())
                    b.MainGraphic().PublicSetStrokeWidth((float)trackTextLineWidth.Value);

                // Re-reads the branches so the controls show the outcome. The width is sent to
                // every main graphic, but graphics that cannot draw a stroke are ignored when
                // reading it back.
                UpdateUI(); 
            }
        }

        private void lineStyleComboLine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isUpdating == false && IsMapNotNull() == true)
            {
                foreach (NMMapBranch b in GetMap().SelectedBranches())
                    b.MainGraphic().PublicSetStrokeStyle((int)lineStyleComboLine.SelectedLine);

                UpdateUI();
            }
        }

        private void lineStyleComboConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isUpdating == false &&
                IsMapNotNull() == true)
            {
                foreach (NMMapBranch b in GetMap().SelectedBranches())
                {
                    var connGraphic = b.ConnectionGraphic();
                    // Title connections are skipped, matching how UpdateUI ignores them when
                    // enabling this combo.
                    if (connGraphic != null &&
                        !(connGraphic is NMTitleConnection))
                    {        
                        connGraphic.PublicSetStrokeStyle((int)lineStyleComboConnection.SelectedLine);
                    }
                }

                UpdateUI(); 
            }
        }

        private void checkBoxRectangleRoundedCorners_CheckedChanged(object sender, EventArgs e)
        {
            // Runs before the guard, so the radius slider follows the checkbox both on user clicks
            // and when UpdateUI sets the state; Indeterminate leaves it enabled.
            trackTextRadius.Enabled = (checkBoxRectangleRoundedCorners.CheckState != CheckState.Unchecked);

            if (_isUpdating == false &&
                IsMapNotNull() == true)
            {
                foreach (NMMapBranch b in GetMap().SelectedBranches())
                {
                    var mainGraphic = b.MainGraphic();
                    if (mainGraphic != null &&
                        mainGraphic is NMRectangle)
                    {
                        // CheckBox.Checked is true for Indeterminate as well as Checked, so only
                        // Unchecked sets square corners.
                        mainGraphic.PublicSetCornerMode(checkBoxRectangleRoundedCorners.Checked == true ? (int)CORNER.RoundedCorner : (int)CORNER.SquareCorner);
                    }
                }
  
                UpdateUI();
            }
        }

        private void trackTextRadius_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating == false &&
                IsMapNotNull() == true)
            {
                foreach (NMMapBranch b in GetMap().SelectedBranches())
                {
                    var mainGraphic = b.MainGraphic();

                    if (mainGraphic != null &&
                        mainGraphic is NMRectangle)
                    {
                        // Rectangles with square corners receive the amount too; non-rectangles
                        // are left alone.
                        mainGraphic.PublicSetCornerAmount((float)trackTextRadius.Value);
                    }
                }

                UpdateUI();
            }
        }
    }
}
