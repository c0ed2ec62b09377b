/*
 * Keeps a settings control in step with the map document's default boundary style, in both
 * directions. UpdateFromDocument reads each default from the document into the control, and
 * SaveToDocument writes the control's values back. A change event from the control drives a save
 * followed by a reload. Document notifications about boundary settings also trigger a reload, but
 * only for this panel's own document and not while a save is running. The _saving flag is the
 * state these two paths share, and it stops them from feeding each other.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GNUstep.Foundation;
using GNUstep.AppKit;
using MineTro.GUI;


namespace SyvoRa.Panels
{
    public partial class DocumentBoundarySettingsPanel : BasePanel
    {
        public DocumentBoundarySettingsPanel(IUIContext context) : base(context)
        {
            // Builds the controls, fills them from the document, then subscribes to the control's
            // change event. Because the subscription comes last, any change event raised during
            // that first load reaches no handler here and causes no save.
            InitializeComponent();
            this.UpdateFromDocument();
            this.boundarySettingsControl.BoundarySettingChanged += new System.EventHandler(this.boundarySettingsControl1_BoundarySettingChanged);
        }

        protected override void RegisterGNUstep()
        {
            base.RegisterGNUstep();
            // The same handler is subscribed to seven boundary-setting notifications.
            // UnregisterGNUstep removes exactly the same seven, so any name added here needs its
            // counterpart there.
            ObjectiveCBridge.Observers["SetBoundaryCornerStyleNotification"] += OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryCurveRadiusNotification"] += OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryFillColorNotification"] += OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryLineColorNotification"] += OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryLineStyleNotification"] += OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryLineWidthNotification"] += OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryMarginNotification"] += OnBoundarySettingChanged;
        }

        protected override void UnregisterGNUstep()
        {
            base.UnregisterGNUstep();
            ObjectiveCBridge.Observers["SetBoundaryCornerStyleNotification"] -= OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryCurveRadiusNotification"] -= OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryFillColorNotification"] -= OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryLineColorNotification"] -= OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryLineStyleNotification"] -= OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryLineWidthNotification"] -= OnBoundarySettingChanged;
            ObjectiveCBridge.Observers["SetBoundaryMarginNotification"] -= OnBoundarySettingChanged;
        }


        private void OnBoundarySettingChanged(NSNotification n)
        {
            var changed = n.Object();
            // The object casts force a reference comparison, so only notices posted for the very
            // document this panel shows cause a reload. Notices with no object or from other
            // documents are ignored, as are those raised by this panel's own save.
            if (!this._saving && (object)changed != null && (object)changed == (object)GetMapsDoc())
            {
                this.UpdateFromDocument();
            }
        }

        private void UpdateFromDocument()
        {
            // With no document, the control keeps whatever values it already shows.
            if (IsMapDocNotNull())
            {
                // Update mode is closed in the finally block, so the control leaves it even if
                // reading a default throws.
                this.boundarySettingsControl.BeginUpdate();
                try
                {
                    this.boundarySettingsControl.DrawFill = GetMapsDoc().BoundaryDefaultDrawsFill();
                    var fillColor = GetMapsDoc().BoundaryDefaultFillColor();
                    // The document may return no color, which is shown as Color.Empty. For
                    // example, an unset fill color leaves FillColor empty instead of failing the
                    // cast.
                    var dc = System.Drawing.Color.Empty;
                    if (fillColor != null)
                        dc = (Color)fillColor;
                    this.boundarySettingsControl.FillColor = dc;

                    this.boundarySettingsControl.DrawLine = GetMapsDoc().BoundaryDefaultDrawsLine();
                    this.boundarySettingsControl.InheritParentsLineColor = GetMapsDoc().BoundaryDefaultInheritsLineColor();

                    var lineColor = GetMapsDoc().BoundaryDefaultLineColor();
                    var lc = System.Drawing.Color.Empty;
                    if (lineColor != null)
                        lc = (Color)lineColor;
                    this.boundarySettingsControl.LineColor = lc;

                    // Line and corner styles are stored as integers in the document and cast to
                    // the control's enums here, and back to int in SaveToDocument.
                    this.boundarySettingsControl.LineStyle = (NM_LINE)GetMapsDoc().BoundaryDefaultLineStyle();
                    this.boundarySettingsControl.LineWidth = GetMapsDoc().BoundaryDefaultLineWidth();
                    this.boundarySettingsControl.CornerStyle = (BOUNDARY_CORNER)GetMapsDoc().BoundaryDefaultCornerStyle();
                    this.boundarySettingsControl.CornerRadius = GetMapsDoc().BoundaryDefaultCurveRadius();
                    this.boundarySettingsControl.BoundaryMargin = GetMapsDoc().BoundaryDefaultMargin();
                }
                finally
                {
                    this.boundarySettingsControl.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Writes all ten settings, one setter each, every time, whichever single value changed in
        /// the control.
        /// </summary>
        private void SaveToDocument() 
        {
            if (IsMapDocNotNull())
            {
                GetMapsDoc().PublicSetBoundaryDefaultDrawsFill(this.boundarySettingsControl.DrawFill);
                GetMapsDoc().PublicSetBoundaryDefaultFillColor((NSColor)this.boundarySettingsControl.FillColor);
                GetMapsDoc().PublicSetBoundaryDefaultDrawsLine(this.boundarySettingsControl.DrawLine);
                GetMapsDoc().PublicSetBoundaryDefaultInheritsLineColor(this.boundarySettingsControl.InheritParentsLineColor);
                GetMapsDoc().PublicSetBoundaryDefaultLineColor((NSColor)this.boundarySettingsControl.LineColor);
                GetMapsDoc().PublicSetBoundaryDefaultLineStyle((int)this.boundarySettingsControl.LineStyle);
                GetMapsDoc().PublicSetBoundaryDefaultLineWidth(this.boundarySettingsControl.LineWidth);
                GetMapsDoc().PublicSetBoundaryDefaultCornerStyle((int)this.boundarySettingsControl.CornerStyle);
                GetMapsDoc().PublicSetBoundaryDefaultCurveRadius(this.boundarySettingsControl.CornerRadius);
                GetMapsDoc().PublicSetBoundaryDefaultMargin(this.boundarySettingsControl.BoundaryMargin);
            }
        }

        /// <summary>
        /// Set while the settings are written one by one: the document's notice of each one must
        /// not load the others back over the values still to be written.
        /// </summary>
        private bool _saving;

        private void boundarySettingsControl1_BoundarySettingChanged(object sender, EventArgs e)
        {
            // A change raised while a save is running is dropped instead of starting a nested
            // save.
            if (this._saving)
                return;
            this._saving = true;
            try
            {
                this.SaveToDocument();
            }
            finally
            {
                this._saving = false;
            }
            // Reloads once after the flag is cleared. Notices from the individual setters were
            // skipped during the save, so this brings the control into line with the values the
            // document finally holds.
            this.UpdateFromDocument();
        }

    }
}
