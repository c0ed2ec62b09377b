/*
 * Shows and edits the current map's layout-assistance mode and its three spacing values. Changes
 * made elsewhere arrive as ObjectiveCBridge notifications, which refresh the controls. User edits
 * are written straight to the map. The handlers are added when the window handle is created and
 * removed when it is destroyed. The _isUpdating flag marks refreshes done by code, so that the
 * control event handlers do not write those values back to the map.
 */
using System;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.Utils;
using GNUstep.Foundation;

namespace SyvoRa.Panels
{
    public partial class MapLayoutPanel : BasePanel
    {

        public MapLayoutPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();
            checkBoxUseDocumentSetting4LayoutMode.Tag = LAYOUT.LAYOUT_NONE;
        }
        /// <summary>
        /// Subscribing and the first refresh wait for a real handle, and both are skipped in the
        /// designer.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!DesignMode)
            {
                HookUpLayoutModeChangedEvents();
                HookUpSpacingChangedEvents();
                this.UpdateUI();
            }
        }

        /// <summary>
        /// Removes the same delegates that OnHandleCreated added, so the bridge's observer lists
        /// stop calling into a destroyed panel.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!DesignMode)
            {
                UnHookLayoutModeChangedEvents();
                UnHookSpacingChangedEvent();
            }
        }

        private  bool _isUpdating = false;
        /// <summary>
        /// The finally block clears the flag even if reading the map or document throws, so later
        /// user edits are not ignored.
        /// </summary>
        private void UpdateUI()
        {
            _isUpdating = true;
            try
            {
                UpdateUI(GetLayoutMode());
                UpdateSpacingUI();
            }
            finally
            {
                _isUpdating = false;
            }
        }
            
        /// <summary>
        /// Returns the map's derived mode if there is a map, else the document's mode, else
        /// LAYOUT_NONE; the integer results are cast straight to LAYOUT.
        /// </summary>
        private LAYOUT GetLayoutMode()
        {
            if (IsMapNotNull())
            {
                return (LAYOUT)GetMap().DerivedLayoutAssistanceMode();
            }
            else
                if (IsMapDocNotNull())
                {
                    return (LAYOUT)GetMapsDoc().LayoutAssistanceMode();
                }
                else
                    return LAYOUT.LAYOUT_NONE;
        }

        /// <summary>
        /// Only the map is written to, with 1 as the second argument; without a map, the call does
        /// nothing.
        /// </summary>
        private void SetLayoutMode(LAYOUT newLayout)
        {
            if (IsMapNotNull())
            {
                GetMap().PublicSetLayoutAssistanceModeForceLocal((int)newLayout, 1);
            }
        }

        private void HookUpLayoutModeChangedEvents()
        {
            ObjectiveCBridge.Observers["LayoutAssistanceModeChangedNotification"] += NM_LayoutAssistanceModeChangedNotification;
        }

        private void UnHookLayoutModeChangedEvents()
        {
            ObjectiveCBridge.Observers["LayoutAssistanceModeChangedNotification"] -= NM_LayoutAssistanceModeChangedNotification;
        }

        /// <summary>
        /// Ignores notifications whose object is not the current map, compared by reference.
        /// </summary>
        private void NM_LayoutAssistanceModeChangedNotification(NSNotification n)
        {
            var obj = n.Object();
            if (obj == null || obj != GetMap())
                return;
            UpdateUI();
        }

        /// <summary>
        /// The observer is unhooked while the controls are set, so no layout notification can
        /// re-enter UpdateUI mid-refresh; finally always re-adds it.
        /// </summary>
        private void UpdateUI(LAYOUT layout)
        {
            UnHookLayoutModeChangedEvents();
            try
            {

                // The three directional modes are shown on layoutControl; any other value leaves
                // the controls as they are.
                switch (layout)
                {
                    case LAYOUT.LAYOUT_RIGHT:
                    case LAYOUT.LAYOUT_LEFT:
                    case LAYOUT.LAYOUT_UP_DOWN:
                        layoutControl.LayoutMode = layout;
                        break;
                    case LAYOUT.LAYOUT_NONE:
                        checkBoxUseDocumentSetting4LayoutMode.Checked = true;
                        break;
                }
                // With a map, this line overrides the check set in the LAYOUT_NONE case; the box
                // ends up checked exactly when the map's own mode is zero or negative, whatever
                // its derived mode is.
                if (IsMapNotNull())
                    checkBoxUseDocumentSetting4LayoutMode.Checked = GetMap().LayoutAssistanceMode() <= 0;
            }
            finally
            {
                HookUpLayoutModeChangedEvents();
            }
        }

        /// <summary>
        /// Writes only when the requested mode differs from the current derived mode.
        /// </summary>
        private void ChangeLayoutStyle(LAYOUT newLayout)
        {
            if (GetLayoutMode() != newLayout)
            {
                SetLayoutMode(newLayout);
            }
        }

        /// <summary>
        /// Enabled is set on every change, including refreshes; the map is written only for user
        /// clicks.
        /// </summary>
        private void checkBoxUseDocumentSetting4LayoutMode_CheckedChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            try
            {
                layoutControl.Enabled = !checkBoxUseDocumentSetting4LayoutMode.Checked;
                if (!_isUpdating)
                {
                    // The map's own mode: LAYOUT_NONE while it follows the document.
                    LAYOUT layout = IsMapNotNull() ? (LAYOUT)GetMap().LayoutAssistanceMode() : LAYOUT.LAYOUT_NONE;
                    // Checking the box while the map has its own mode resets the map to
                    // LAYOUT_NONE. Unchecking it while the map has none copies the document's mode
                    // into the map; for example, a document set to LAYOUT_LEFT gives the map a
                    // local LAYOUT_LEFT.
                    if (layout != LAYOUT.LAYOUT_NONE && checkBoxUseDocumentSetting4LayoutMode.Checked)
                    {
                        SetLayoutMode(LAYOUT.LAYOUT_NONE);
                    }
                    else
                        if (layout == LAYOUT.LAYOUT_NONE && !checkBoxUseDocumentSetting4LayoutMode.Checked)
                        {
                            SetLayoutMode((LAYOUT)GetMapsDoc().LayoutAssistanceMode());
                        }
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// The designer limits this slider to 100–200 with precision 0, so the decimal to int cast
        /// drops no fraction. The other sliders allow 25–135 and 4–55.
        /// </summary>
        private void trackTextFirstLevelSpacing_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            var val =  trackTextFirstLevelSpacing.Value;
            if (IsMapNotNull())
            {
                GetMap().PublicSetFirstLevelSpacingForceLocalCommitting((int)val, 1, true);
            }
        }

        private void trackTextSpaceBetweenChildren_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            var val = trackTextSpaceBetweenChildren.Value;
            if (IsMapNotNull())
            {
                GetMap().PublicSetInterChildSpacingForceLocalCommitting((int)val, 1, true);
            }
        }

        private void trackTextRepelDistance_ValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            var val = trackTextRepelDistance.Value;
            if (IsMapNotNull())
            {
                GetMap().PublicSetRepelDistanceSpacingForceLocalCommitting((int)val, 1, true);
            }
        }


        /// <summary>
        /// All three notifications share one handler, because UpdateSpacingUI reloads every spacing
        /// control at once.
        /// </summary>
        private void HookUpSpacingChangedEvents()
        {
            ObjectiveCBridge.Observers["FirstLevelSpacingChangedNotification"] += SpacingChanged;
            ObjectiveCBridge.Observers["RepelDistanceChangedNotification"] += SpacingChanged;
            ObjectiveCBridge.Observers["InterChildSpacingChangedNotification"] += SpacingChanged;
        }

        private void UnHookSpacingChangedEvent()
        {
            ObjectiveCBridge.Observers["FirstLevelSpacingChangedNotification"] -= SpacingChanged;
            ObjectiveCBridge.Observers["RepelDistanceChangedNotification"] -= SpacingChanged;
            ObjectiveCBridge.Observers["InterChildSpacingChangedNotification"] -= SpacingChanged;
        }

        /// <summary>
        /// Sets _isUpdating itself too, so that setting the sliders does not write their values
        /// back to the map as its own when it is called alone (after a notification).
        /// </summary>
        private void UpdateSpacingUI()
        {
            UnHookSpacingChangedEvent();
            this.SuspendLayout();
            // Restores the caller's flag value rather than false, so when UpdateUI calls this
            // method the flag stays set until UpdateUI finishes.
            bool wasUpdating = _isUpdating;
            _isUpdating = true;
            try
            {



                if (IsMapNotNull())
                {
                    trackTextFirstLevelSpacing.Value = GetMap().DerivedFirstLevelSpacing();
                    trackTextSpaceBetweenChildren.Value = GetMap().DerivedInterChildSpacing();
                    trackTextRepelDistance.Value = GetMap().DerivedRepelDistance();
                    // Only the map's own first-level spacing decides the checkbox: zero or less
                    // means it follows the document.
                    checkBoxUseDocumentSetting4Spacing.Checked = GetMap().FirstLevelSpacing()<=0;
                }
            }
            finally
            {
                _isUpdating = wasUpdating;
                this.ResumeLayout();
                HookUpSpacingChangedEvents();
            }

        }
        private void SpacingChanged(NSNotification n)
        {
            var obj = n.Object();
            if (obj == null || obj != GetMap())
                return;
            UpdateSpacingUI();
        }

        /// <summary>
        /// Enabling runs before the _isUpdating check, so refreshes also grey out or enable the
        /// sliders. A return inside try still runs ResumeLayout in finally.
        /// </summary>
        private void checkBoxUseDocumentSetting4Spacing_CheckedChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            try
            {
                trackTextFirstLevelSpacing.Enabled = trackTextSpaceBetweenChildren.Enabled = trackTextRepelDistance.Enabled = !checkBoxUseDocumentSetting4Spacing.Checked;
                if (_isUpdating)
                    return;
                // Both branches copy the document's three values into the map; checked passes -1
                // and unchecked passes 1, then the controls are reloaded from the map.
                if (checkBoxUseDocumentSetting4Spacing.Checked)
                {
                    if (IsMapNotNull() && IsMapDocNotNull())
                    {
                        GetMap().PublicSetFirstLevelSpacingForceLocalCommitting(GetMapsDoc().FirstLevelSpacing(), -1, true);
                        GetMap().PublicSetInterChildSpacingForceLocalCommitting(GetMapsDoc().InterChildSpacing(), -1, true);
                        GetMap().PublicSetRepelDistanceSpacingForceLocalCommitting(GetMapsDoc().RepelDistance(), -1, true);
                    }
                }
                else
                {
                    if (IsMapNotNull() && IsMapDocNotNull())
                    {
                        GetMap().PublicSetFirstLevelSpacingForceLocalCommitting(GetMapsDoc().FirstLevelSpacing(), 1, true);
                        GetMap().PublicSetInterChildSpacingForceLocalCommitting(GetMapsDoc().InterChildSpacing(), 1, true);
                        GetMap().PublicSetRepelDistanceSpacingForceLocalCommitting(GetMapsDoc().RepelDistance(), 1, true);
                    }
                }
                UpdateSpacingUI();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Wraps the map root in a one-element NSArray and runs the tight auto-layout on
        /// Context.GetCurrentMap(), then reports completion through OnWorkDone.
        /// </summary>
        private void buttonAutoArrangeMap_Click(object sender, EventArgs e)
        {
            if (IsMapNotNull())
            {
                var movedBranches = NSArray.cls_ArrayWithObject(GetMap().Root()) as NSArray;
                Context.GetCurrentMap().PerformTightAutoLayoutWithMovedBranchesSubtreeOnly(movedBranches, false);
                OnWorkDone();
            }
        }

        /// <summary>
        /// Both layout controls raise this event. LAYOUT_NONE is ignored, and the map is written
        /// only when the chosen mode differs from the current derived mode.
        /// </summary>
        private void layoutModeControl_LayoutModeChanged(object sender, LayoutModeChangedEventArgs e)
        {
            if(e.LayoutMode!= LAYOUT.LAYOUT_NONE && GetLayoutMode()!=e.LayoutMode)
                SetLayoutMode(e.LayoutMode);
        }
    }
}
