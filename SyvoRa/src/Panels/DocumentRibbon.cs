/*
 * Builds a ribbon tab of ten popup buttons spread over four ribbon bars, each opening a settings
 * panel for the open document. The constructor lays out the bars and buttons and wires their
 * events, then attaches tooltips, which must come second. Clicking a button expands its popup
 * container and raises NMPopupContainerLoad, whose handler builds a fresh panel on Context and
 * passes it to SetupPopupPanel. OnMapChanged turns the whole tab on or off according to MapsDoc,
 * so no panel can be opened without a document.
 */
using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using MineTro.Utils;
using MineTro;
using MineTro.Resources;
using System.Windows.Forms;
using System.Drawing;
using ZendeRel;
using ZendeRel.DotNetBar;
using MineTro.GUI.Visuals;
using MineTro.GUI.UserInterface;
using DevComponents.DotNetBar.Controls;
using System.ComponentModel;

namespace SyvoRa.Panels
{
    /// <summary>
    /// Ribbon tab that groups the document settings buttons. Each button opens its own settings
    /// panel in a popup container.
    /// </summary>
    public class DocumentRibbon :
        DocumentRibbonPanel
    {
        private IContainer components;
        private RibbonBar ribbonBar1;
        private NMPopupButtonItem buttonItemDocumentMetadata;
        /// <summary>
        /// Holds seven of the ten buttons, in this order: text, layout, outline numbering,
        /// boundary, task, screenwriter and color. The other three bars hold one button each.
        /// </summary>
        private RibbonBar ribbonBar2;
        private NMPopupButtonItem buttonItemTextSettings;
        private NMPopupButtonItem buttonItemLayoutSettings;
        private NMPopupButtonItem buttonItemOutlineNuberingSettings;
        private NMPopupButtonItem buttonItemBoundarySettings;
        private NMPopupButtonItem buttonItemTaskSettings;
        private NMPopupButtonItem buttonItemScreenwriterSettings;
        private NMPopupButtonItem buttonItemColorSettings;
        private RibbonBar ribbonBar3;
        private NMPopupButtonItem buttonItemDocumentViewSettings;
        private RibbonBar ribbonBar4;
        private NMPopupButtonItem buttonItemBackgroundSettings;
        /// <summary>
        /// Tooltips are set after InitializeComponent because the button fields are null until it
        /// has run.
        /// </summary>
        public DocumentRibbon()
        {
            // Creates the four bars and ten buttons and subscribes every load handler, plus the
            // metadata unload handler.
            InitializeComponent();

            SetupTooltips();
        }

        /// <summary>
        /// Uses the shared ToolTipManager, so these tooltips belong to the application-wide manager
        /// rather than to this control. Each button needs its own entry. A button added later gets
        /// no tooltip unless it is listed here.
        /// </summary>
        private void SetupTooltips()
        {
            ToolTipManager manager = ToolTipManager.Shared;

            manager.SetToolTip(this.buttonItemBackgroundSettings, DefaultTooltips.ChangeDocumentBackground);
            manager.SetToolTip(this.buttonItemBoundarySettings, DefaultTooltips.EditDocumentBoundarySettings);
            manager.SetToolTip(this.buttonItemColorSettings, DefaultTooltips.EditDocumentColorSettings);
            manager.SetToolTip(this.buttonItemDocumentMetadata, DefaultTooltips.EditDocumentMetadata);
            manager.SetToolTip(this.buttonItemDocumentViewSettings, DefaultTooltips.ChangeDocumentViewSettings);
            manager.SetToolTip(this.buttonItemLayoutSettings, DefaultTooltips.EditDocumentLayoutSettings);
            manager.SetToolTip(this.buttonItemOutlineNuberingSettings, DefaultTooltips.EditDocumentOutlineNumberingSettings);
            manager.SetToolTip(this.buttonItemScreenwriterSettings, DefaultTooltips.EditDocumentScreenwriterSettings);
            manager.SetToolTip(this.buttonItemTaskSettings, DefaultTooltips.EditDocumentTaskSettings);
            manager.SetToolTip(this.buttonItemTextSettings, DefaultTooltips.EditDocumentTextSettings);
        }

        /// <summary>
        /// The tab is usable only while a document is open. A null MapsDoc disables it, and any
        /// non-null document enables it. The base handler runs first, and Enabled is assigned only
        /// when its value actually changes.
        /// </summary>
        protected override void OnMapChanged()
        {
            base.OnMapChanged();

            if (this.MapsDoc == null)
            {
                if (this.Enabled)
                {
                    this.Enabled = false;
                }
            }
            else if (!this.Enabled)
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Each time the popup loads, a new panel is built on the current Context, so it shows the
        /// settings of the document open at that moment. A sender that is not a ButtonItem is
        /// ignored.
        /// </summary>
        private void buttonItemDocumentMetadata_PopupContainerLoad(object sender, EventArgs e)
        {
            // The type test comes first, so the following as cast always yields a non-null
            // ButtonItem.
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                // Context is read when the popup loads, not when the button is built, so switching
                // documents needs no extra work here.
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentMetadataPanel(this.Context));
            }
        }

        /// <summary>
        /// Same pattern as the metadata load handler. With no matching unload handler, this class
        /// adds no save step when the boundary popup closes.
        /// </summary>
        private void buttonItemBoundarySettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentBoundarySettingsPanel(this.Context));
            }
        }

        private void buttonItemTextSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentTextSettingsPanel(this.Context));
            }
        }

        /// <summary>
        /// Only the metadata popup has an unload handler, so only metadata edits are written back
        /// when a popup closes. The panel is expected as the first child control, where the load
        /// handler places it. An empty container or a different control type is skipped, and a
        /// panel that is not dirty writes nothing.
        /// </summary>
        private void buttonItemDocumentMetadata_PopupContainerUnload(object sender, EventArgs e)
        {
            if (sender != null && sender is ButtonItem)
            {
                // Index 0 is read only after this count check, so a popup that closes before any
                // panel was added is skipped.
                if ((sender as ButtonItem).PopupContainerControl.Controls.Count > 0)
                {
                    if ((sender as ButtonItem).PopupContainerControl.Controls[0] is DocumentMetadataPanel)
                    {
                        DocumentMetadataPanel dPanel = (sender as ButtonItem).PopupContainerControl.Controls[0] as DocumentMetadataPanel;

                        // A panel that reports no changes is left alone, so merely opening and
                        // closing the popup leaves the document untouched.
                        if (dPanel.IsDirty)
                        {
                            dPanel.SaveDataToDocument();
                        }
                    }
                }
            }
        }

        private void buttonItemLayoutSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentLayoutPanel(this.Context));
            }
        }

        private void buttonItemOutlineNuberingSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentOutlineNumberingPanel(this.Context));
            }
        }

        private void buttonItemScreenwriterSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentScreenwriterSettingsPanel(this.Context));
            }
        }

        private void buttonItemDocumentViewSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentViewSettingsPanel(this.Context));
            }
        }

        private void buttonItemColorSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentColorSettingsPanel(this.Context));
            }
        }

        /// <summary>
        /// Works like the other load handlers: a new task settings panel is created on the current
        /// Context every time the popup opens.
        /// </summary>
        private void buttonItemTaskSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                // Differs from the other load handlers only in holding the panel in a local
                // variable before passing it on.
                DocumentTaskSettingsPanel panel = new DocumentTaskSettingsPanel(this.Context);
                SetupPopupPanel(bItem.PopupContainerControl, panel);
            }
        }

        private void buttonItemBackgroundSettings_PopupContainerLoad(object sender, EventArgs e)
        {
            if (sender is ButtonItem)
            {
                ButtonItem bItem = sender as ButtonItem;
                // The background button opens a DocumentCanvasSettingsPanel, while its tooltip and
                // image use the background names.
                SetupPopupPanel(bItem.PopupContainerControl, new DocumentCanvasSettingsPanel(this.Context));
            }
        }

        /// <summary>
        /// Releases the designer component container only on an explicit dispose, then lets the
        /// base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true and the container
            // exists. On a finalizer pass, only the base call runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on every path, including when components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every bar and button, then configures each bar followed by its buttons while
        /// layout is suspended. Each button sets AutoExpandOnClick and PopupType.Container, so a
        /// click opens its container and raises NMPopupContainerLoad. The KeyTips letters M, T, L,
        /// O, B, R, S, C, V and G are all distinct. ApplyResources runs after some properties are
        /// set by hand, so resource values can overwrite them. The bars are added from ribbonBar4
        /// down to ribbonBar1, which sets their z-order and therefore their docking order.
        /// ResumeLayout(false) ends the suspension without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentRibbon));
            this.ribbonBar1 = new RibbonBar();
            this.buttonItemDocumentMetadata = new NMPopupButtonItem();
            this.ribbonBar2 = new RibbonBar();
            this.buttonItemTextSettings = new NMPopupButtonItem();
            this.buttonItemLayoutSettings = new NMPopupButtonItem();
            this.buttonItemOutlineNuberingSettings = new NMPopupButtonItem();
            this.buttonItemBoundarySettings = new NMPopupButtonItem();
            this.buttonItemTaskSettings = new NMPopupButtonItem();
            this.buttonItemScreenwriterSettings = new NMPopupButtonItem();
            this.buttonItemColorSettings = new NMPopupButtonItem();
            this.ribbonBar3 = new RibbonBar();
            this.buttonItemDocumentViewSettings = new NMPopupButtonItem();
            this.ribbonBar4 = new RibbonBar();
            this.buttonItemBackgroundSettings = new NMPopupButtonItem();
            base.SuspendLayout();
            this.ribbonBar1.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
            this.ribbonBar1.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
            this.ribbonBar1.Items.AddRange(new BaseItem[] { this.buttonItemDocumentMetadata });
            this.ribbonBar1.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.ribbonBar1.MinimumSize = new Size(0x4f, 60);
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Style = eDotNetBarStyle.Office2007;
            this.buttonItemDocumentMetadata.AutoExpandOnClick = true;
            this.buttonItemDocumentMetadata.Image = UIImages.tDocumentMetadata;
            this.buttonItemDocumentMetadata.KeyTips = "M";
            this.buttonItemDocumentMetadata.Name = "buttonItemDocumentMetadata";
            resources.ApplyResources(this.buttonItemDocumentMetadata, "buttonItemDocumentMetadata");
            this.buttonItemDocumentMetadata.PopupType = ePopupType.Container;
            this.buttonItemDocumentMetadata.NMPopupContainerLoad += new EventHandler(this.buttonItemDocumentMetadata_PopupContainerLoad);
            this.buttonItemDocumentMetadata.NMPopupContainerUnload += new EventHandler(this.buttonItemDocumentMetadata_PopupContainerUnload);
            this.ribbonBar2.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
            this.ribbonBar2.Items.AddRange(new BaseItem[] { this.buttonItemTextSettings, this.buttonItemLayoutSettings, this.buttonItemOutlineNuberingSettings, this.buttonItemBoundarySettings, this.buttonItemTaskSettings, this.buttonItemScreenwriterSettings, this.buttonItemColorSettings });
            this.ribbonBar2.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Style = eDotNetBarStyle.Office2007;
            this.buttonItemTextSettings.AutoExpandOnClick = true;
            this.buttonItemTextSettings.Image = UIImages.tDocumentText;
            this.buttonItemTextSettings.KeyTips = "T";
            this.buttonItemTextSettings.Name = "buttonItemTextSettings";
            resources.ApplyResources(this.buttonItemTextSettings, "buttonItemTextSettings");
            this.buttonItemTextSettings.PopupType = ePopupType.Container;
            this.buttonItemTextSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemTextSettings_PopupContainerLoad);
            this.buttonItemLayoutSettings.AutoExpandOnClick = true;
            this.buttonItemLayoutSettings.Image = UIImages.tDocumentLayout;
            this.buttonItemLayoutSettings.KeyTips = "L";
            this.buttonItemLayoutSettings.Name = "buttonItemLayoutSettings";
            resources.ApplyResources(this.buttonItemLayoutSettings, "buttonItemLayoutSettings");
            this.buttonItemLayoutSettings.PopupType = ePopupType.Container;
            this.buttonItemLayoutSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemLayoutSettings_PopupContainerLoad);
            this.buttonItemOutlineNuberingSettings.AutoExpandOnClick = true;
            this.buttonItemOutlineNuberingSettings.Image = UIImages.tDocumentOutlineNumbering;
            this.buttonItemOutlineNuberingSettings.KeyTips = "O";
            this.buttonItemOutlineNuberingSettings.Name = "buttonItemOutlineNuberingSettings";
            resources.ApplyResources(this.buttonItemOutlineNuberingSettings, "buttonItemOutlineNuberingSettings");
            this.buttonItemOutlineNuberingSettings.PopupType = ePopupType.Container;
            this.buttonItemOutlineNuberingSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemOutlineNuberingSettings_PopupContainerLoad);
            this.buttonItemBoundarySettings.AutoExpandOnClick = true;
            this.buttonItemBoundarySettings.Image = UIImages.tDocumentBorder;
            this.buttonItemBoundarySettings.KeyTips = "B";
            this.buttonItemBoundarySettings.Name = "buttonItemBoundarySettings";
            resources.ApplyResources(this.buttonItemBoundarySettings, "buttonItemBoundarySettings");
            this.buttonItemBoundarySettings.PopupType = ePopupType.Container;
            this.buttonItemBoundarySettings.NMPopupContainerLoad += new EventHandler(this.buttonItemBoundarySettings_PopupContainerLoad);
            this.buttonItemTaskSettings.AutoExpandOnClick = true;
            this.buttonItemTaskSettings.Image = UIImages.tDocumentWorker;
            this.buttonItemTaskSettings.KeyTips = "R";
            this.buttonItemTaskSettings.Name = "buttonItemTaskSettings";
            resources.ApplyResources(this.buttonItemTaskSettings, "buttonItemTaskSettings");
            this.buttonItemTaskSettings.PopupType = ePopupType.Container;
            this.buttonItemTaskSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemTaskSettings_PopupContainerLoad);
            this.buttonItemScreenwriterSettings.AutoExpandOnClick = true;
            this.buttonItemScreenwriterSettings.Image = UIImages.tDocumentMovieDocument;
            this.buttonItemScreenwriterSettings.KeyTips = "S";
            this.buttonItemScreenwriterSettings.Name = "buttonItemScreenwriterSettings";
            resources.ApplyResources(this.buttonItemScreenwriterSettings, "buttonItemScreenwriterSettings");
            this.buttonItemScreenwriterSettings.PopupType = ePopupType.Container;
            this.buttonItemScreenwriterSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemScreenwriterSettings_PopupContainerLoad);
            this.buttonItemColorSettings.AutoExpandOnClick = true;
            this.buttonItemColorSettings.Image = UIImages.tColor;
            this.buttonItemColorSettings.KeyTips = "C";
            this.buttonItemColorSettings.Name = "buttonItemColorSettings";
            resources.ApplyResources(this.buttonItemColorSettings, "buttonItemColorSettings");
            this.buttonItemColorSettings.PopupType = ePopupType.Container;
            this.buttonItemColorSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemColorSettings_PopupContainerLoad);
            this.ribbonBar3.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar3, "ribbonBar3");
            this.ribbonBar3.Items.AddRange(new BaseItem[] { this.buttonItemDocumentViewSettings });
            this.ribbonBar3.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.ribbonBar3.Name = "ribbonBar3";
            this.ribbonBar3.Style = eDotNetBarStyle.Office2007;
            this.buttonItemDocumentViewSettings.AutoExpandOnClick = true;
            this.buttonItemDocumentViewSettings.Image = UIImages.tDocumentViewOptions;
            this.buttonItemDocumentViewSettings.KeyTips = "V";
            this.buttonItemDocumentViewSettings.Name = "buttonItemDocumentViewSettings";
            resources.ApplyResources(this.buttonItemDocumentViewSettings, "buttonItemDocumentViewSettings");
            this.buttonItemDocumentViewSettings.PopupType = ePopupType.Container;
            this.buttonItemDocumentViewSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemDocumentViewSettings_PopupContainerLoad);
            this.ribbonBar4.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar4, "ribbonBar4");
            this.ribbonBar4.Items.AddRange(new BaseItem[] { this.buttonItemBackgroundSettings });
            this.ribbonBar4.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.ribbonBar4.Name = "ribbonBar4";
            this.ribbonBar4.Style = eDotNetBarStyle.Office2007;
            this.buttonItemBackgroundSettings.AutoExpandOnClick = true;
            this.buttonItemBackgroundSettings.Image = UIImages.tBackground;
            this.buttonItemBackgroundSettings.KeyTips = "G";
            this.buttonItemBackgroundSettings.Name = "buttonItemBackgroundSettings";
            resources.ApplyResources(this.buttonItemBackgroundSettings, "buttonItemBackgroundSettings");
            this.buttonItemBackgroundSettings.PopupType = ePopupType.Container;
            this.buttonItemBackgroundSettings.NMPopupContainerLoad += new EventHandler(this.buttonItemBackgroundSettings_PopupContainerLoad);
            base.Controls.Add(this.ribbonBar4);
            base.Controls.Add(this.ribbonBar3);
            base.Controls.Add(this.ribbonBar2);
            base.Controls.Add(this.ribbonBar1);
            base.Name = "DocumentRibbon";
            resources.ApplyResources(this, "$this");
            base.ResumeLayout(false);
        }
    }
}
