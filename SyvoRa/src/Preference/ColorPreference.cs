/*
 * Preference page that binds drawing colors, line width and rainbow coloring to NMPreferences
 * class-level settings, and the ribbon color scheme to ZendeRel user settings. Setup fills the
 * controls while ignoreChanges is raised, so the change events those assignments fire are dropped
 * instead of being written straight back. After that, each drawing handler writes its one changed
 * value. The scheme controls instead rebuild the whole scheme, apply it to every open form and
 * store the scheme, custom flag and custom color together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using GNUstep.AppKit;
using MineTro.Datas;

namespace SyvoRa.Preference
{
    public partial class ColorPreference : UserControl, IPreferencePanel {
        /// <summary>
        /// Every handler returns early while this is true, except for the Enabled toggle in
        /// checkBoxCustomColor_CheckedChanged, which runs first.
        /// </summary>
        private bool ignoreChanges;

        #region IPreferencePanel Members

        public ColorPreference()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads every control from NMPreferences and ZendeRel user settings. ignoreChanges is
        /// reset in finally, so an exception here cannot leave the handlers muted.
        /// </summary>
        public void Setup()
        {
            ignoreChanges = true;
            try
            {
                // A coloring mode other than these two cases leaves both radio buttons and
                // pRainbow as they were.
                switch(NMPreferences.cls_ColoringMode())
                {
                    case NMPreferences.COLORING_MODE.COLORINGMODE_STATIC:
                        radioSpecifiedColor.Checked = true;
                        pRainbow.Enabled = false;
                        break;
                    case NMPreferences.COLORING_MODE.COLORINGMODE_DYNAMIC:
                        radioRainbowColor.Checked = true;
                        pRainbow.Enabled = true;
                        break;
                }
                // The designer bounds DecimalValue to 0.20–1.00 with two decimals, so a stored
                // saturation of 0.5 shows as 0.50.
                trackRainbowSaturation.DecimalValue =
                        (decimal) NMPreferences.cls_RainbowSaturation();
                rainbowAngle.Angle = NMPreferences.cls_RainbowAngle();

                colorWellBackground.WellColor =
                        (Color) NMPreferences.cls_BackgroundColor();
                colorWellFill.WellColor = (Color) NMPreferences.cls_FillColor();
                colorWellStroke.WellColor = (Color) NMPreferences.cls_LineColor();

                // The stored width is truncated to a whole number first, so 2.7 shows as 2, in
                // line with the track's zero precision and 1–10 range.
                trackLineWidth.Value = (decimal) (int)
                                       NMPreferences.cls_LineWidth();

                // Any CheckedChanged this raises reaches radioButtonBlack_CheckedChanged, which
                // does nothing while ignoreChanges is set, so loading does not reapply the scheme.
                SelectColorScheme(
                    ZendeRel.ControlUserSettings.Instance.ColorScheme);
                // If the value changes, the Enabled toggle in checkBoxCustomColor_CheckedChanged
                // still runs, so the custom color well matches the loaded flag.
                checkBoxCustomColor.Checked =
                    ZendeRel.ControlUserSettings.Instance.ModifyScheme;
                colorWellEditorColor.WellColor =
                    ZendeRel.ControlUserSettings.Instance.ModifyColor;
            }
            finally
            {
                ignoreChanges = false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Shared by both coloring radio buttons, so it checks which one is now checked rather than
        /// using sender; if neither is checked, nothing is written.
        /// </summary>
        private void HColoringModeChanged(object sender,
                                          EventArgs e) {
            if (ignoreChanges) {
                return;
            }

            if(radioRainbowColor.Checked)
            {
                NMPreferences.cls_SetColoringMode(
                        NMPreferences.COLORING_MODE.COLORINGMODE_DYNAMIC);
                pRainbow.Enabled = true;
            }
            else if (radioSpecifiedColor.Checked)
            {
                pRainbow.Enabled = false;
                NMPreferences.cls_SetColoringMode(
                        NMPreferences.COLORING_MODE.COLORINGMODE_STATIC);
            }
        }

        private void HRainbowAngleChanged(object sender, EventArgs e) {
            if (ignoreChanges) {
                return;
            }

            // Angle is a double on the control and is narrowed to float for storage.
            NMPreferences.cls_SetRainbowAngle((float) rainbowAngle.Angle);
        }

        private void HTrackSaturationChanged(object sender, EventArgs e)
        {
            if (ignoreChanges) {
                return;
            }

            NMPreferences.cls_SetRainbowSaturation(
                    (float) trackRainbowSaturation.DecimalValue);
        }

        private void HBackColorChanged(object sender, EventArgs e)
        {
            if (ignoreChanges) {
                return;
            }

            NMPreferences.cls_SetBackgroundColor(
                    (NSColor) colorWellBackground.WellColor);
        }

        private void HFillColorChanged(object sender, EventArgs e)
        {
            if (ignoreChanges) {
                return;
            }

            // fill color (shape)
            NMPreferences.cls_SetFillColor(
                    (NSColor) colorWellFill.WellColor);
        }

        private void HStrokeColorChanged(object sender, EventArgs e)
        {
            if (ignoreChanges) {
                return;
            }

            NMPreferences.cls_SetLineColor(
                    (NSColor) colorWellStroke.WellColor);
        }

        private void HStrokeWidthChanged(object sender, EventArgs e)
        {
            if (ignoreChanges) {
                return;
            }

            NMPreferences.cls_SetLineWidth((float) trackLineWidth.Value);
        }

        private void colorWellEditorColor_WellColorChanged(object sender,
                                                           EventArgs e) {
            if(ignoreChanges) {
                return;
            }
            // A new custom color rebuilds and reapplies the whole scheme rather than only storing
            // the color.
            SetOffice2007Scheme();
        }

        /// <summary>
        /// The custom color tints the scheme only when the checkbox is on. Scheme, flag and color
        /// are saved afterwards, so the next Setup restores the same choice.
        /// </summary>
        private void SetOffice2007Scheme() {
            eOffice2007ColorScheme scheme = GetSelectedColorScheme();
            
            foreach(Form form in Application.OpenForms) {
                if(checkBoxCustomColor.Checked) {
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(
                        form,
                        scheme,
                        colorWellEditorColor.WellColor);
                } else {
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(form,
                        scheme);
                }
            }

            ZendeRel.ControlUserSettings.Instance.ColorScheme = scheme;
            ZendeRel.ControlUserSettings.Instance.ModifyScheme =
                checkBoxCustomColor.Checked;
            ZendeRel.ControlUserSettings.Instance.ModifyColor =
                colorWellEditorColor.WellColor;
        }

        /// <summary>
        /// Silver is the fallback whenever neither Black nor Blue is checked.
        /// </summary>
        private eOffice2007ColorScheme GetSelectedColorScheme() {
            if (radioButtonBlack.Checked)
            {
                return eOffice2007ColorScheme.Black;

            }
            else if (radioButtonBlue.Checked)
            {
                return eOffice2007ColorScheme.Blue;                
            }
            else
            {
                return eOffice2007ColorScheme.Silver;
            }
        }

        private void SelectColorScheme(eOffice2007ColorScheme scheme) {
            // A scheme other than these three leaves the radio buttons unchanged, so the designer
            // default of Blue stays.
            switch(scheme) {
                case eOffice2007ColorScheme.Black:
                    radioButtonBlack.Checked = true;
                    break;
                case eOffice2007ColorScheme.Blue:
                    radioButtonBlue.Checked = true;
                    break;
                case eOffice2007ColorScheme.Silver:
                    radioButtonSilver.Checked = true;
                    break;
            }
        }

        private void checkBoxCustomColor_CheckedChanged(object sender,
                                                        EventArgs e) {
            // This runs before the ignoreChanges test, so the well is enabled or disabled during
            // Setup too.
            colorWellEditorColor.Enabled = checkBoxCustomColor.Checked;
            if(ignoreChanges) {
                return;
            }
            SetOffice2007Scheme();
        }

        /// <summary>
        /// Handles CheckedChanged for all three scheme radio buttons; one switch can raise it for
        /// both the old and the new button, and GetSelectedColorScheme decides the result each
        /// time.
        /// </summary>
        private void radioButtonBlack_CheckedChanged(object sender, EventArgs e) {
            if(ignoreChanges) {
                return;
            }
            SetOffice2007Scheme();
        }
        #endregion
    }
}
