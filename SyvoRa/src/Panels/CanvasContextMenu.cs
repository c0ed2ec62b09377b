/*
 * A pop-up canvas menu of six image buttons. Five of them build a settings or add-branch panel and
 * show it as a submenu anchored to the clicked button. The sixth toggles the context's fullscreen
 * mode and closes the popup. The fullscreen button's icon follows Context.FullscreenMode on every
 * UpdateUI and on each FullscreenModeChanged event. InitializeComponent must run first in the
 * constructor, because the subscription and UpdateUI both touch the button fields.
 */
using System;
using System.ComponentModel;

namespace SyvoRa.Panels {
    public class CanvasContextMenu : ContextMenuBase {

        // fields

        private IContainer components;
        private ButtonXBase buttonXBaseAddBranchAtCursor;
        private ButtonXBase buttonXBaseChangeDocumentBackgroundSettings;
        private ButtonXBase buttonXBaseChangeDocumentViewSettings;
        private ButtonXBase buttonXBaseToggleFullscreenmode;
        private ButtonXBase buttonXBaseChangeMapCanvasSettings;
        private ButtonXBase buttonXBaseChangeMapViewSettings;

        // constructors

        public CanvasContextMenu(IUIContext context)
            : base(context) {
            InitializeComponent();


            // Keeps the icon correct when fullscreen mode is changed elsewhere, not only through
            // this menu's button.
            Context.FullscreenModeChanged += new EventHandler(_context_FullscreenModeChanged);

            // Replaces the designer's default fullscreen image with the one matching the current
            // mode.
            UpdateUI();

            SetupTooltips();
        }

        // methods

        private void SetupTooltips() {
            ZendeRel.ToolTipManager manager = ZendeRel.ToolTipManager.Shared;

            manager.SetToolTip(buttonXBaseAddBranchAtCursor,
                DefaultTooltips.AddNewBranch);
            manager.SetToolTip(buttonXBaseChangeDocumentBackgroundSettings,
                DefaultTooltips.ChangeDocumentBackground);
            manager.SetToolTip(buttonXBaseChangeDocumentViewSettings,
                DefaultTooltips.ChangeDocumentViewSettings);
            manager.SetToolTip(buttonXBaseChangeMapCanvasSettings,
                DefaultTooltips.ChangeMapBackground);
            manager.SetToolTip(buttonXBaseChangeMapViewSettings,
                DefaultTooltips.ChangeMapViewSettings);
            manager.SetToolTip(buttonXBaseToggleFullscreenmode,
                DefaultTooltips.ToggleFullscreenmode);
        }

        /// <summary>
        /// Designer-owned components are released only on an explicit Dispose, then the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Six 41x40 buttons fill a 130x86 control in two rows: y=2 and y=44, each at x=1, 44 and
        /// 87. TabIndex 0 to 5 runs along the top row left to right, then the bottom row. Clicks
        /// are wired through FilteredMouseUp.
        /// </summary>
        private void InitializeComponent() {
            this.buttonXBaseChangeMapViewSettings = new ButtonXBase();
            this.buttonXBaseChangeMapCanvasSettings = new ButtonXBase();
            this.buttonXBaseToggleFullscreenmode = new ButtonXBase();
            this.buttonXBaseChangeDocumentViewSettings = new ButtonXBase();
            this.buttonXBaseChangeDocumentBackgroundSettings = new ButtonXBase();
            this.buttonXBaseAddBranchAtCursor = new ButtonXBase();
            this.SuspendLayout();
            // 
            // buttonXBaseChangeMapViewSettings
            // 
            this.buttonXBaseChangeMapViewSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeMapViewSettings.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeMapViewSettings.ColorTable = DevComponents.DotNetBar.eButtonColor.PSCentralGradient;
            this.buttonXBaseChangeMapViewSettings.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeMapViewSettings.Image = global::SyvoRa.UIImages.tViewOptions;
            this.buttonXBaseChangeMapViewSettings.Location = new System.Drawing.Point(87, 44);
            this.buttonXBaseChangeMapViewSettings.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeMapViewSettings.Name = "buttonXBaseChangeMapViewSettings";
            this.buttonXBaseChangeMapViewSettings.ShowAddImage = false;
            this.buttonXBaseChangeMapViewSettings.ShowCursorFullSize = false;
            this.buttonXBaseChangeMapViewSettings.ShowCursorIndicator = false;
            this.buttonXBaseChangeMapViewSettings.ShowDeleteCross = false;
            this.buttonXBaseChangeMapViewSettings.ShowPopupIndicator = true;
            this.buttonXBaseChangeMapViewSettings.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeMapViewSettings.TabIndex = 5;
            this.buttonXBaseChangeMapViewSettings.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeMapViewSettings_Click);
            // 
            // buttonXBaseChangeMapCanvasSettings
            // 
            this.buttonXBaseChangeMapCanvasSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeMapCanvasSettings.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeMapCanvasSettings.ColorTable = DevComponents.DotNetBar.eButtonColor.PSCentralGradient;
            this.buttonXBaseChangeMapCanvasSettings.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeMapCanvasSettings.Image = global::SyvoRa.UIImages.tCanvas;
            this.buttonXBaseChangeMapCanvasSettings.Location = new System.Drawing.Point(44, 44);
            this.buttonXBaseChangeMapCanvasSettings.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeMapCanvasSettings.Name = "buttonXBaseChangeMapCanvasSettings";
            this.buttonXBaseChangeMapCanvasSettings.ShowAddImage = false;
            this.buttonXBaseChangeMapCanvasSettings.ShowCursorFullSize = false;
            this.buttonXBaseChangeMapCanvasSettings.ShowCursorIndicator = false;
            this.buttonXBaseChangeMapCanvasSettings.ShowDeleteCross = false;
            this.buttonXBaseChangeMapCanvasSettings.ShowPopupIndicator = true;
            this.buttonXBaseChangeMapCanvasSettings.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeMapCanvasSettings.TabIndex = 4;
            this.buttonXBaseChangeMapCanvasSettings.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeMapCanvasSettings_Click);
            // 
            // buttonXBaseToggleFullscreenmode
            // 
            this.buttonXBaseToggleFullscreenmode.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseToggleFullscreenmode.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseToggleFullscreenmode.ColorTable = DevComponents.DotNetBar.eButtonColor.PSCentralGradient;
            this.buttonXBaseToggleFullscreenmode.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseToggleFullscreenmode.Enabled = false;
            this.buttonXBaseToggleFullscreenmode.Image = global::SyvoRa.UIImages.tWindowFullScreenOff;
            this.buttonXBaseToggleFullscreenmode.Location = new System.Drawing.Point(1, 44);
            this.buttonXBaseToggleFullscreenmode.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseToggleFullscreenmode.Name = "buttonXBaseToggleFullscreenmode";
            this.buttonXBaseToggleFullscreenmode.ShowAddImage = false;
            this.buttonXBaseToggleFullscreenmode.ShowCursorFullSize = false;
            this.buttonXBaseToggleFullscreenmode.ShowCursorIndicator = false;
            this.buttonXBaseToggleFullscreenmode.ShowDeleteCross = false;
            this.buttonXBaseToggleFullscreenmode.ShowPopupIndicator = false;
            this.buttonXBaseToggleFullscreenmode.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseToggleFullscreenmode.TabIndex = 3;
            this.buttonXBaseToggleFullscreenmode.FilteredMouseUp += new System.EventHandler(this.buttonXBaseToggleFullscreenmode_Click);
            // 
            // buttonXBaseChangeDocumentViewSettings
            // 
            this.buttonXBaseChangeDocumentViewSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeDocumentViewSettings.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeDocumentViewSettings.ColorTable = DevComponents.DotNetBar.eButtonColor.PSCentralGradient;
            this.buttonXBaseChangeDocumentViewSettings.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeDocumentViewSettings.Image = global::SyvoRa.UIImages.tDocumentViewOptions;
            this.buttonXBaseChangeDocumentViewSettings.Location = new System.Drawing.Point(87, 2);
            this.buttonXBaseChangeDocumentViewSettings.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeDocumentViewSettings.Name = "buttonXBaseChangeDocumentViewSettings";
            this.buttonXBaseChangeDocumentViewSettings.ShowAddImage = false;
            this.buttonXBaseChangeDocumentViewSettings.ShowCursorFullSize = false;
            this.buttonXBaseChangeDocumentViewSettings.ShowCursorIndicator = false;
            this.buttonXBaseChangeDocumentViewSettings.ShowDeleteCross = false;
            this.buttonXBaseChangeDocumentViewSettings.ShowPopupIndicator = true;
            this.buttonXBaseChangeDocumentViewSettings.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeDocumentViewSettings.TabIndex = 2;
            this.buttonXBaseChangeDocumentViewSettings.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeDocumentViewSettings_Click);
            // 
            // buttonXBaseChangeDocumentBackgroundSettings
            // 
            this.buttonXBaseChangeDocumentBackgroundSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeDocumentBackgroundSettings.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeDocumentBackgroundSettings.ColorTable = DevComponents.DotNetBar.eButtonColor.PSCentralGradient;
            this.buttonXBaseChangeDocumentBackgroundSettings.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeDocumentBackgroundSettings.Image = global::SyvoRa.UIImages.tBackground;
            this.buttonXBaseChangeDocumentBackgroundSettings.Location = new System.Drawing.Point(44, 2);
            this.buttonXBaseChangeDocumentBackgroundSettings.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeDocumentBackgroundSettings.Name = "buttonXBaseChangeDocumentBackgroundSettings";
            this.buttonXBaseChangeDocumentBackgroundSettings.ShowAddImage = false;
            this.buttonXBaseChangeDocumentBackgroundSettings.ShowCursorFullSize = false;
            this.buttonXBaseChangeDocumentBackgroundSettings.ShowCursorIndicator = false;
            this.buttonXBaseChangeDocumentBackgroundSettings.ShowDeleteCross = false;
            this.buttonXBaseChangeDocumentBackgroundSettings.ShowPopupIndicator = true;
            this.buttonXBaseChangeDocumentBackgroundSettings.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeDocumentBackgroundSettings.TabIndex = 1;
            this.buttonXBaseChangeDocumentBackgroundSettings.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeDocumentBackgroundSettings_Click);
            // 
            // buttonXBaseAddBranchAtCursor
            // 
            this.buttonXBaseAddBranchAtCursor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddBranchAtCursor.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddBranchAtCursor.ColorTable = DevComponents.DotNetBar.eButtonColor.PSCentralGradient;
            this.buttonXBaseAddBranchAtCursor.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseAddBranchAtCursor.Image = global::SyvoRa.UIImages.tOvalBranch;
            this.buttonXBaseAddBranchAtCursor.Location = new System.Drawing.Point(1, 2);
            this.buttonXBaseAddBranchAtCursor.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseAddBranchAtCursor.Name = "buttonXBaseAddBranchAtCursor";
            this.buttonXBaseAddBranchAtCursor.ShowAddImage = false;
            this.buttonXBaseAddBranchAtCursor.ShowCursorFullSize = false;
            this.buttonXBaseAddBranchAtCursor.ShowCursorIndicator = false;
            this.buttonXBaseAddBranchAtCursor.ShowDeleteCross = false;
            this.buttonXBaseAddBranchAtCursor.ShowPopupIndicator = true;
            this.buttonXBaseAddBranchAtCursor.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddBranchAtCursor.TabIndex = 0;
            this.buttonXBaseAddBranchAtCursor.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddBranchAtCursor_Click);
            // 
            // CanvasContextMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonXBaseChangeMapViewSettings);
            this.Controls.Add(this.buttonXBaseChangeMapCanvasSettings);
            this.Controls.Add(this.buttonXBaseToggleFullscreenmode);
            this.Controls.Add(this.buttonXBaseChangeDocumentViewSettings);
            this.Controls.Add(this.buttonXBaseChangeDocumentBackgroundSettings);
            this.Controls.Add(this.buttonXBaseAddBranchAtCursor);
            this.Name = "CanvasContextMenu";
            this.Size = new System.Drawing.Size(130, 86);
            this.ResumeLayout(false);

        }

        // events

        private void _context_FullscreenModeChanged(object sender, EventArgs e) {
            RefreshFullscreenImage();
        }

        // interface

        public override void UpdateUI() {
            // Base state is updated first, then the fullscreen icon is refreshed.
            base.UpdateUI();

            RefreshFullscreenImage();
        }

        // helpers

        private void RefreshFullscreenImage() {
            // The Off image shows while in fullscreen and the On image otherwise.
            this.buttonXBaseToggleFullscreenmode.Image =
                (Context.FullscreenMode) ? UIImages.tWindowFullScreenOff : UIImages.tWindowFullScreenOn;
        }

        /// <summary>
        /// Each click builds a fresh panel bound to the shared context and passes it to ShowSubmenu
        /// with this button as anchor.
        /// </summary>
        private void buttonXBaseChangeMapViewSettings_Click(object sender, EventArgs e) {
            MapViewSettingsPanel panel = new MapViewSettingsPanel(Context);
            ShowSubmenu(buttonXBaseChangeMapViewSettings,
                panel);
        }

        private void buttonXBaseToggleFullscreenmode_Click(object sender, EventArgs e) {
            // The icon is not set here; the FullscreenModeChanged handler refreshes it.
            Context.FullscreenMode = !Context.FullscreenMode;

            // close popup
            ZendeRel.Controls.PopupManager.Shared.Popdown(this);

            // redo check, as nothing is selected...
            CheckButton(null);
        }

        private void buttonXBaseChangeDocumentViewSettings_Click(object sender, EventArgs e) {
            DocumentViewSettingsPanel panel = new DocumentViewSettingsPanel(Context);
            ShowSubmenu(buttonXBaseChangeDocumentViewSettings,
                panel);
        }

        private void buttonXBaseChangeMapCanvasSettings_Click(object sender, EventArgs e) {
            MapCanvasSettingsPanel panel = new MapCanvasSettingsPanel(Context);
            ShowSubmenu(buttonXBaseChangeMapCanvasSettings,
                panel);
        }

        private void buttonXBaseChangeDocumentBackgroundSettings_Click(object sender, EventArgs e) {
            DocumentCanvasSettingsPanel panel = new DocumentCanvasSettingsPanel(Context);
            ShowSubmenu(buttonXBaseChangeDocumentBackgroundSettings,
                panel);
        }

        private void buttonXBaseAddBranchAtCursor_Click(object sender, EventArgs e) {
            BranchAddAtPositionPanel panel = new BranchAddAtPositionPanel(Context);
            ShowSubmenu(buttonXBaseAddBranchAtCursor,
                panel);
        }
    }
}
