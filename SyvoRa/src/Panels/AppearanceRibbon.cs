/*
 * Keeps a ribbon of appearance controls (style popup, fill, line, shadow and link-line bars) in
 * step with the map's selected graphics, and writes user edits back to them. InitializeComponent
 * lays out DotNetBar ribbon bars. Their container items receive the colour wells and line drop
 * boxes built in the constructor when each item fires its load event. OnSelectionChanged reads
 * every selected graphic, folds their fill, stroke and connection settings into uniform or mixed
 * states, and pushes those into the controls while ignoreChange holds the edit handlers back. Each
 * edit handler writes one control's value to the selected graphics, usually through their branch's
 * main graphic, then calls OnSelectionChanged again so the controls match the result.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using GNUstep.AppKit;
using GNUstep.Foundation;
using ZendeRel;
using ZendeRel.Controls;
using ZendeRel.DotNetBar;
using DevComponents.DotNetBar;
using MineTro.Datas;
using DevComponents.DotNetBar.Rendering;
using MineTro.GUI;

#endregion

namespace SyvoRa.Panels
{
    /// <summary>
    /// Overrides OnSelectionChanged from DocumentRibbonPanel. Map supplies the selection that the
    /// refresh reads and every edit handler writes.
    /// </summary>
    public class AppearanceRibbon : DocumentRibbonPanel
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so it can stay null, and Dispose
        /// checks for that before disposing it.
        /// </summary>
        private IContainer components;
        private RibbonBar panelStyle;
        private NMPopupButtonItem buttonStyles;
        private RibbonBar panelFill;
        private RibbonBar panelLine;
        private RibbonBar panelShadow;
        private NMPopupButtonItem buttonItem2;
        private ItemContainer itemContainer1;
        private CheckBoxItem checkInheritFill;
        private CheckBoxItem checkDrawFill;
        private ControlContainerItem containerFillColorWell;
        private ItemContainer itemContainer2;
        private CheckBoxItem checkInheritLine;
        private CheckBoxItem checkDrawLine;
        private ControlContainerItem containerLineColorWell;
        private ItemContainer itemContainer3;
        private ItemContainer itemContainer4;
        private LabelItem labelItem1;
        private ItemContainer itemContainer5;
        private LabelItem labelItem2;
        private ControlContainerItem containerConnection;
        private ControlContainerItem containerLineStyle;
        private RibbonBar panelLink;
        private NMPopupButtonItem buttonLinkLine;
        /// <summary>
        /// Created once in the constructor and handed to their container items on each load event,
        /// so every load reuses the same instances and their event subscriptions.
        /// </summary>
        private ColorWell lineColorWell;
        private ColorWell fillColorWell;
        private LineDropBox lineStyle;
        private LineDropBox connectionLineStyle;

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose (disposing true), never from
        /// a finalizer path, and always passes on to the base afterwards.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates every item first, then configures each one and wires its events, then adds the
        /// five ribbon bars to this panel. This all happens between SuspendLayout and
        /// ResumeLayout(false), so no layout pass runs on half-configured items. Texts, sizes and
        /// similar properties come from the resource file through ApplyResources, so they are
        /// changed there rather than here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AppearanceRibbon ) );
            this.panelStyle = new DevComponents.DotNetBar.RibbonBar();
            this.buttonStyles = new ZendeRel.DotNetBar.NMPopupButtonItem();
            this.panelFill = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.checkInheritFill = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkDrawFill = new DevComponents.DotNetBar.CheckBoxItem();
            this.containerFillColorWell = new DevComponents.DotNetBar.ControlContainerItem();
            this.panelLine = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.checkInheritLine = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkDrawLine = new DevComponents.DotNetBar.CheckBoxItem();
            this.containerLineColorWell = new DevComponents.DotNetBar.ControlContainerItem();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.containerLineStyle = new DevComponents.DotNetBar.ControlContainerItem();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.containerConnection = new DevComponents.DotNetBar.ControlContainerItem();
            this.panelShadow = new DevComponents.DotNetBar.RibbonBar();
            this.buttonItem2 = new ZendeRel.DotNetBar.NMPopupButtonItem();
            this.panelLink = new DevComponents.DotNetBar.RibbonBar();
            this.buttonLinkLine = new ZendeRel.DotNetBar.NMPopupButtonItem();
            this.SuspendLayout();
            //
            // panelStyle
            //
            this.panelStyle.AccessibleDescription = null;
            this.panelStyle.AccessibleName = null;
            resources.ApplyResources( this.panelStyle, "panelStyle" );
            this.panelStyle.AutoOverflowEnabled = true;
            this.panelStyle.BackgroundImage = null;
            this.panelStyle.Font = null;
            this.panelStyle.Items.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.buttonStyles} );
            this.panelStyle.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.panelStyle.Name = "panelStyle";
            this.panelStyle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // buttonStyles
            //
            this.buttonStyles.AutoExpandOnClick = true;
            this.buttonStyles.Image = UIImages.tStyleSelection;
            this.buttonStyles.Name = "buttonStyles";
            this.buttonStyles.PopupType = DevComponents.DotNetBar.ePopupType.Container;
            resources.ApplyResources( this.buttonStyles, "buttonStyles" );
            this.buttonStyles.NMPopupContainerLoad += new System.EventHandler( this.buttonStyles_PopupContainerLoad );
            //
            // panelFill
            //
            this.panelFill.AccessibleDescription = null;
            this.panelFill.AccessibleName = null;
            resources.ApplyResources( this.panelFill, "panelFill" );
            this.panelFill.AutoOverflowEnabled = true;
            this.panelFill.BackgroundImage = null;
            this.panelFill.Font = null;
            this.panelFill.Items.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.itemContainer1,
				this.containerFillColorWell} );
            this.panelFill.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.panelFill.Name = "panelFill";
            this.panelFill.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer1
            //
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.MinimumSize = new System.Drawing.Size( 0, 0 );
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.checkInheritFill,
				this.checkDrawFill} );
            resources.ApplyResources( this.itemContainer1, "itemContainer1" );
            //
            // checkInheritFill
            //
            this.checkInheritFill.Name = "checkInheritFill";
            resources.ApplyResources( this.checkInheritFill, "checkInheritFill" );
            this.checkInheritFill.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler( this.checkInheritFill_CheckedChanged );
            //
            // checkDrawFill
            //
            this.checkDrawFill.Name = "checkDrawFill";
            resources.ApplyResources( this.checkDrawFill, "checkDrawFill" );
            this.checkDrawFill.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler( this.checkDrawFill_CheckedChanged );
            //
            // containerFillColorWell
            //
            this.containerFillColorWell.AllowItemResize = false;
            this.containerFillColorWell.Control = null;
            this.containerFillColorWell.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.containerFillColorWell.Name = "containerFillColorWell";
            resources.ApplyResources( this.containerFillColorWell, "containerFillColorWell" );
            this.containerFillColorWell.ContainerLoadControl += new System.EventHandler( this.containerFillColorWell_ContainerLoadControl );
            //
            // panelLine
            //
            this.panelLine.AccessibleDescription = null;
            this.panelLine.AccessibleName = null;
            resources.ApplyResources( this.panelLine, "panelLine" );
            this.panelLine.AutoOverflowEnabled = true;
            this.panelLine.BackgroundImage = null;
            this.panelLine.Font = null;
            this.panelLine.Items.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.itemContainer2,
				this.containerLineColorWell,
				this.itemContainer3} );
            this.panelLine.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.panelLine.Name = "panelLine";
            this.panelLine.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer2
            //
            this.itemContainer2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer2.MinimumSize = new System.Drawing.Size( 0, 0 );
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.checkInheritLine,
				this.checkDrawLine} );
            resources.ApplyResources( this.itemContainer2, "itemContainer2" );
            //
            // checkInheritLine
            //
            this.checkInheritLine.Name = "checkInheritLine";
            resources.ApplyResources( this.checkInheritLine, "checkInheritLine" );
            this.checkInheritLine.Click += new System.EventHandler( this.checkInheritLine_Click );
            //
            // checkDrawLine
            //
            this.checkDrawLine.Name = "checkDrawLine";
            resources.ApplyResources( this.checkDrawLine, "checkDrawLine" );
            this.checkDrawLine.Click += new System.EventHandler( this.checkDrawLine_Click );
            //
            // containerLineColorWell
            //
            this.containerLineColorWell.AllowItemResize = false;
            this.containerLineColorWell.Control = null;
            this.containerLineColorWell.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.containerLineColorWell.Name = "containerLineColorWell";
            resources.ApplyResources( this.containerLineColorWell, "containerLineColorWell" );
            this.containerLineColorWell.ContainerLoadControl += new System.EventHandler( this.containerLineColorWell_ContainerLoadControl );
            //
            // itemContainer3
            //
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size( 0, 0 );
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.itemContainer4,
				this.itemContainer5} );
            resources.ApplyResources( this.itemContainer3, "itemContainer3" );
            //
            // itemContainer4
            //
            this.itemContainer4.MinimumSize = new System.Drawing.Size( 0, 0 );
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.ResizeItemsToFit = false;
            this.itemContainer4.SubItems.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.labelItem1,
				this.containerLineStyle} );
            resources.ApplyResources( this.itemContainer4, "itemContainer4" );
            //
            // labelItem1
            //
            this.labelItem1.BorderType = DevComponents.DotNetBar.eBorderType.None;
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources( this.labelItem1, "labelItem1" );
            this.labelItem1.Width = 90;
            //
            // containerLineStyle
            //
            this.containerLineStyle.AllowItemResize = true;
            this.containerLineStyle.Control = null;
            this.containerLineStyle.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.containerLineStyle.Name = "containerLineStyle";
            resources.ApplyResources( this.containerLineStyle, "containerLineStyle" );
            this.containerLineStyle.ContainerLoadControl += new System.EventHandler( this.containerLineStyle_ContainerLoadControl );
            //
            // itemContainer5
            //
            this.itemContainer5.MinimumSize = new System.Drawing.Size( 0, 0 );
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.labelItem2,
				this.containerConnection} );
            resources.ApplyResources( this.itemContainer5, "itemContainer5" );
            //
            // labelItem2
            //
            this.labelItem2.BorderType = DevComponents.DotNetBar.eBorderType.None;
            this.labelItem2.Name = "labelItem2";
            resources.ApplyResources( this.labelItem2, "labelItem2" );
            this.labelItem2.Width = 90;
            //
            // containerConnection
            //
            this.containerConnection.AllowItemResize = true;
            this.containerConnection.Control = null;
            this.containerConnection.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.containerConnection.Name = "containerConnection";
            resources.ApplyResources( this.containerConnection, "containerConnection" );
            this.containerConnection.ContainerLoadControl += new System.EventHandler( this.containerConnection_ContainerLoadControl );
            //
            // panelShadow
            //
            this.panelShadow.AccessibleDescription = null;
            this.panelShadow.AccessibleName = null;
            resources.ApplyResources( this.panelShadow, "panelShadow" );
            this.panelShadow.AutoOverflowEnabled = true;
            this.panelShadow.BackgroundImage = null;
            this.panelShadow.Font = null;
            this.panelShadow.Items.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.buttonItem2} );
            this.panelShadow.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.panelShadow.Name = "panelShadow";
            this.panelShadow.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // buttonItem2
            //
            this.buttonItem2.AutoExpandOnClick = true;
            this.buttonItem2.Image = UIImages.tGraphicShadow;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.PopupType = DevComponents.DotNetBar.ePopupType.Container;
            resources.ApplyResources( this.buttonItem2, "buttonItem2" );
            //
            // panelLink
            //
            this.panelLink.AccessibleDescription = null;
            this.panelLink.AccessibleName = null;
            resources.ApplyResources( this.panelLink, "panelLink" );
            this.panelLink.AutoOverflowEnabled = true;
            this.panelLink.BackgroundImage = null;
            this.panelLink.Font = null;
            this.panelLink.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.panelLink.Items.AddRange( new DevComponents.DotNetBar.BaseItem[] {
				this.buttonLinkLine} );
            this.panelLink.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.panelLink.Name = "panelLink";
            this.panelLink.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // buttonLinkLine
            //
            this.buttonLinkLine.AutoExpandOnClick = true;
            this.buttonLinkLine.Image = UIImages.tLinkLine;
            this.buttonLinkLine.Name = "buttonLinkLine";
            this.buttonLinkLine.PopupType = DevComponents.DotNetBar.ePopupType.Container;
            resources.ApplyResources( this.buttonLinkLine, "buttonLinkLine" );
            this.buttonLinkLine.NMPopupContainerLoad += new System.EventHandler( this.buttonLinkLine_PopupContainerLoad );
            //
            // $this
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.panelShadow );
            this.Controls.Add( this.panelLink );
            this.Controls.Add( this.panelLine );
            this.Controls.Add( this.panelFill );
            this.Controls.Add( this.panelStyle );
            this.Font = null;
            this.Name = "AppearanceRibbon";
            this.ResumeLayout( false );
        }

        #region Constructors and Destructors
        public AppearanceRibbon()
        {
            InitializeComponent();
            // The colour wells and line boxes are built after InitializeComponent because the
            // container items only receive them on their load events.
            this.lineColorWell = new ColorWell();
            // Both wells get a fixed 20 by 20 size, and their container items are set with
            // AllowItemResize false, so this size is what the bar hosts.
            this.lineColorWell.Size = new Size( 20, 20 );
            // Each subscription leads to a handler that writes to the selection unless
            // ignoreChange is set. For that reason, OnSelectionChanged must only assign these
            // controls' values while the flag is on.
            this.lineColorWell.WellColorChanged += new System.EventHandler( lineColorWell_WellColorChanged );
            this.fillColorWell = new ColorWell();
            this.fillColorWell.Size = new Size( 20, 20 );
            this.fillColorWell.WellColorChanged += new System.EventHandler( fillColorWell_WellColorChanged );
            // The drop boxes get no explicit size; their container items have AllowItemResize true
            // and size them instead.
            this.lineStyle = new LineDropBox();
            this.lineStyle.ValueChanged += new EventHandler( lineStyle_ValueChanged );
            this.connectionLineStyle = new LineDropBox();
            this.connectionLineStyle.ValueChanged += new EventHandler( connectionLineStyle_ValueChanged );
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// The hosted controls are created once in the constructor and attached when each container
        /// item asks for its control, since the designer leaves Control null.
        /// </summary>
        private void containerLineColorWell_ContainerLoadControl( object sender, EventArgs e )
        {
            // A direct cast is used because each of these handlers is wired to exactly one
            // ControlContainerItem in InitializeComponent. Wiring it to another item type would
            // throw InvalidCastException.
            ControlContainerItem item = (ControlContainerItem)sender;
            item.Control = this.lineColorWell;
        }
        private void containerFillColorWell_ContainerLoadControl( object sender, EventArgs e )
        {
            ControlContainerItem item = (ControlContainerItem)sender;
            // Same hand-over for the fill well in the Fill bar.
            item.Control = this.fillColorWell;
        }
        private void containerLineStyle_ContainerLoadControl( object sender, EventArgs e )
        {
            ControlContainerItem item = (ControlContainerItem)sender;
            // The line-style box sits in the Line bar's first row, next to labelItem1.
            item.Control = this.lineStyle;
        }
        private void containerConnection_ContainerLoadControl( object sender, EventArgs e )
        {
            ControlContainerItem item = (ControlContainerItem)sender;
            // The connection-style box sits in the second row, next to labelItem2.
            item.Control = this.connectionLineStyle;
        }
        private void buttonStyles_PopupContainerLoad( object sender, EventArgs e )
        {
            // The style panel is kept and reused across popups and rebuilt only after it has been
            // disposed; the link-line panel below is created anew on every popup.
            if ( this.stylePanel == null || this.stylePanel.IsDisposed ) {
                this.stylePanel = new AppearanceStylePanel( this.Context );
            }
            // With an as-cast, a sender that is not a ButtonItem becomes null, and reading
            // PopupContainerControl on the next line would then throw.
            ButtonItem item = sender as ButtonItem;
            this.SetupPopupPanel( item.PopupContainerControl, this.stylePanel );
        }
        private void buttonLinkLine_PopupContainerLoad( object sender, EventArgs e )
        {
            LinkLineAppearancePanel panel = new LinkLineAppearancePanel( this.Context );
            // The new panel and the button's popup container go to SetupPopupPanel, in the same
            // way as the style popup.
            ButtonItem item = sender as ButtonItem;
            this.SetupPopupPanel( item.PopupContainerControl, panel );
        }

        /// <summary>
        /// Recomputes every control from the current selection in one pass. The loop gathers
        /// per-property flags and first-seen values, and the code after it maps them to Enabled,
        /// Checked, WellColor and SelectedLine. It runs on selection change and again at the end of
        /// each edit handler.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            // Set for the whole refresh so that assigning Checked, WellColor and SelectedLine
            // below does not fire the change handlers and write back to the selection; the finally
            // block clears it even if reading a graphic throws.
            ignoreChange = true;
            try {
                // Map is read once into a local, so the whole refresh works against the same map
                // even if the property changes.
                NMMap map = Map;
                NMGraphic graphic = null;
                NSArray selectedGraphics = ( map != null )
                    ? ( map.SelectedGraphics() )
                    : null;
                // With no map or no selection an empty array is used, so the loop is skipped and
                // every control below ends up disabled.
                if ( selectedGraphics == null ) {
                    selectedGraphics = new NSArray();
                    selectedGraphics.Init();
                }
                // The has* flags start true and are cleared by any graphic that contradicts them,
                // so after the loop hasDraw means every fill-capable graphic draws fill, hasNone
                // means none do; with both false the selection is mixed and the checkbox shows
                // unchecked.
                bool canDrawFill = false;
                bool hasNone = true;
                bool hasDraw = true;
                bool hasInherit = true;
                bool hasNoInherit = true;
                // useGradient and showGradient only decide whether the fill and line colour wells
                // are enabled. Each turns true as soon as one drawn, non-inherited fill or stroke
                // is found.
                bool useGradient = false;
                // fillColor takes the first drawn fill colour, and uniformColor drops to false at
                // the first different one. Example: fills red, red, blue leave fillColor red and
                // uniformColor false, so the well shows the preference fill colour.
                bool uniformColor = true;
                NSColor fillColor = null;
                // The four line flags follow the same start-true, cleared-by-contradiction scheme
                // as the fill flags, but over stroke-capable graphics.
                bool hasLineNone = true;
                bool hasLineDraw = true;
                bool hasLineInherit = true;
                bool hasLineNoInherit = true;
                bool showGradient = false;
                bool uniformLineColor = true;
                NSColor lineColor = null;
                // -1 marks "no value seen yet" (style 0 is the solid line); the first graphic's
                // value is taken, later ones are compared against it.
                float lineWidth = -1;
                int lineStyle = -1;
                bool uniformLineStyle = true;
                int connectionStyle = -1;
                bool uniformConnectionStyle = true;
                // Becomes true when at least one main graphic's branch has a connection graphic
                // that is not a title connection. Only then is the connection-style box enabled.
                bool hasConnection = false;
                NSColor linkLineColor = null;
                int shapeLinkStyle = -1;
                bool hasShapeLink = false;
                // Turns true at the first link line in the selection, and it alone decides whether
                // the link-line bar is enabled.
                bool hasOnlyConverted = false;
                // foreach casts each selection element to NMGraphic; checkGraphic inside may then
                // be a different graphic from gra.
                foreach ( NMGraphic gra in selectedGraphics ) {
                    graphic = gra;
                    if ( !hasOnlyConverted && gra is NMLinkLine ) {
                        hasOnlyConverted = true;
                    }
                    NMGraphic checkGraphic = graphic;
                    // A graphic that is not among its branch's linked graphics is read through the
                    // branch's main graphic instead, so selecting any part of a branch shows the
                    // main graphic's appearance; link lines are always read as themselves.
                    if ( !graphic.Branch().LinkedGraphics().ContainsObject( graphic ) && !( graphic is NMLinkLine ) ) {
                        checkGraphic = graphic.Branch().MainGraphic();
                    }
                    // canDrawFill turns true at the first fill-capable graphic, so a selection
                    // that mixes such graphics with others still enables the Fill bar. Only the
                    // capable ones feed the fill flags.
                    if ( checkGraphic.CanDrawFill() && checkGraphic.CanDrawFill() ) {
                        canDrawFill = true;
                        // Example: one graphic drawing fill and one not clear hasNone and hasDraw
                        // respectively, so both end false and the draw-fill box shows unchecked.
                        if ( checkGraphic.DrawsFill() )
                            hasNone = false;
                        else
                            hasDraw = false;
                        if ( checkGraphic.InheritsFill() )
                            hasNoInherit = false;
                        else
                            hasInherit = false;
                        // The fill colour well is enabled only when some drawn fill is not
                        // inherited; if the drawn fills differ in colour the preference default
                        // colour is shown instead of any one of them.
                        if ( checkGraphic.DrawsFill() ) {
                            if ( !checkGraphic.InheritsFill() ) {
                                useGradient = true;
                            }
                            if ( fillColor == null ) {
                                // The value compared comes from InheritedFillColor for every drawn
                                // fill, inherited or not. Comparison uses IsEqual, not reference
                                // equality.
                                fillColor = checkGraphic.InheritedFillColor();
                            } else {
                                if ( !fillColor.IsEqual( checkGraphic.InheritedFillColor() ) ) {
                                    uniformColor = false;
                                }
                            }
                        }
                    }
                    // Stroke state is gathered from any stroke-capable graphic, link lines
                    // included. Which of the results include link lines is decided flag by flag
                    // below.
                    if ( checkGraphic.CanDrawStroke() ) {
                        // hasShapeLink counts only stroke-capable graphics that are not link
                        // lines; a selection of link lines alone leaves the line checkboxes and
                        // colour well disabled.
                        if ( !( checkGraphic is NMLinkLine ) ) {
                            hasShapeLink = true;
                        }
                        if ( checkGraphic.DrawsStroke() )
                            hasLineNone = false;
                        else
                            hasLineDraw = false;
                        if ( checkGraphic.InheritsStroke() )
                            hasLineNoInherit = false;
                        else
                            hasLineInherit = false;
                        // Link lines stay out of the line-colour state, which matches the
                        // line-colour handler skipping them when it writes.
                        if ( checkGraphic.DrawsStroke() && !( checkGraphic is NMLinkLine ) ) {
                            if ( !checkGraphic.InheritsStroke() ) {
                                showGradient = true;
                            }
                            if ( lineColor == null ) {
                                lineColor = checkGraphic.InheritedStrokeColor();
                            } else {
                                if ( !lineColor.IsEqual( checkGraphic.InheritedStrokeColor() ) ) {
                                    uniformLineColor = false;
                                }
                            }
                        }
                        if ( checkGraphic is NMLinkLine ) {
                            // A link line never counts as "no line", so a selection containing one
                            // can never show the draw-line box as all-off.
                            hasLineNone = false;
                            if ( shapeLinkStyle == -1 ) {
                                shapeLinkStyle = ( ( NMLinkLine )checkGraphic ).ColorMode();
                            } else {
                                int type = shapeLinkStyle;
                                int type1 = (( NMLinkLine )checkGraphic).ColorMode();
                            }
                            if ( ( ( NMLinkLine )checkGraphic ).ColorMode() == ( int )NMLinkLine.NM_COLOR_MODE.USER ) {
                                if ( linkLineColor == null ) {
                                    linkLineColor = ( (NMLinkLine)checkGraphic ).InheritedStrokeColor();
                                } else {
                                    linkLineColor.IsEqual( ( (NMLinkLine)checkGraphic ).InheritedStrokeColor() );
                                }
                            }
                        }
                        if ( checkGraphic.CanDrawStroke() ) {
                            // lineStyle takes the first stroke-capable graphic's StrokeStyle, link
                            // lines included, and uniformLineStyle drops at the first different
                            // one. Example: styles 2, 2, 0 leave lineStyle 2 and uniformLineStyle
                            // false, so the box shows STRAIGHT.
                            if ( lineStyle == -1 ) {
                                lineStyle = checkGraphic.StrokeStyle();
                            } else if ( lineStyle != checkGraphic.StrokeStyle() ) {
                                uniformLineStyle = false;
                            }
                            if ( lineWidth == -1 ) {
                                lineWidth = checkGraphic.StrokeWidth();
                            } else {
                                float type1 = lineWidth;
                                checkGraphic.StrokeWidth();
                            }
                        }
                    }
                    // Branch connection style is read from the connection graphic of the main
                    // graphic's branch; title connections are left out and so never enable the
                    // connection style box.
                    if ( !graphic.Branch().LinkedGraphics().ContainsObject( graphic ) && !( graphic is NMLinkLine ) ) {
                        NMGraphic link = graphic.Branch().MainGraphic();
                        if ( link.Branch().ConnectionGraphic() != null && !( link.Branch().ConnectionGraphic() is NMTitleConnection ) ) {
                            hasConnection = true;
                            // Uses the same first-value-then-compare scheme over the connections
                            // of the qualifying branches. Several selected graphics in one branch
                            // compare the same connection, so they alone never make it mixed.
                            if ( connectionStyle == -1 ) {
                                connectionStyle = link.Branch().ConnectionGraphic().StrokeStyle();
                            } else if ( connectionStyle != link.Branch().ConnectionGraphic().StrokeStyle() ) {
                                uniformConnectionStyle = false;
                            }
                        }
                    }
                }
                // Fill
                panelFill.Enabled = canDrawFill;
                if ( canDrawFill ) {
                    // A checkbox is checked only when every fill-capable graphic agrees. A mixed
                    // selection shows unchecked, so clicking it sets all of them to true.
                    if ( hasInherit ) {
                        checkInheritFill.Checked = true;
                    } else if ( hasNoInherit ) {
                        checkInheritFill.Checked = false;
                    } else {
                        checkInheritFill.Checked = false;
                    }
                    if ( hasDraw ) {
                        checkDrawFill.Checked = true;
                    } else if ( hasNone ) {
                        checkDrawFill.Checked = false;
                    } else {
                        checkDrawFill.Checked = false;
                    }
                    // When useGradient is false the well is disabled but keeps its previous
                    // colour. Otherwise the NSColor is converted to Color by an explicit cast.
                    fillColorWell.Enabled = useGradient;
                    if ( useGradient ) {
                        if ( uniformColor ) {
                            fillColorWell.WellColor = ( Color )fillColor;
                        } else {
                            fillColorWell.WellColor = ( Color )NMPreferences.cls_FillColor();
                        }
                    }
                }
                // Stroke
                checkInheritLine.Enabled = hasShapeLink;
                checkDrawLine.Enabled = hasShapeLink;
                lineColorWell.Enabled = ( hasShapeLink ? showGradient : false );
                if ( hasShapeLink ) {
                    if ( hasLineInherit ) {
                        checkInheritLine.Checked = true;
                    } else if ( hasLineNoInherit ) {
                        checkInheritLine.Checked = false;
                    } else {
                        checkInheritLine.Checked = false;
                    }
                    if ( showGradient ) {
                        if ( uniformLineColor ) {
                            lineColorWell.WellColor = ( Color )lineColor;
                        } else {
                            lineColorWell.WellColor = ( Color )NMPreferences.cls_LineColor();
                        }
                    }
                    if ( hasLineDraw ) {
                        checkDrawLine.Checked = true;
                    } else if ( hasLineNone ) {
                        checkDrawLine.Checked = false;
                    } else {
                        checkDrawLine.Checked = false;
                    }
                }
                // Here lineStyle on the right is the local int and this.lineStyle is the drop box.
                // A value of -1 means no stroke-capable graphic was seen, which disables the box.
                this.lineStyle.Enabled = ( lineStyle == -1 ) ? false : true;
                if ( lineStyle != -1 ) {
                    if ( uniformLineStyle ) {
                        this.lineStyle.SelectedLine = ( NM_LINE )lineStyle;
                    } else {
                        // Mixed line styles show STRAIGHT as a neutral value; with ignoreChange
                        // set this does not restyle the selection.
                        this.lineStyle.SelectedLine = NM_LINE.STRAIGHT;
                    }
                }
                // Connection
                connectionLineStyle.Enabled = hasConnection;
                if ( hasConnection ) {
                    if ( uniformConnectionStyle ) {
                        this.connectionLineStyle.SelectedLine = ( NM_LINE )connectionStyle;
                    } else {
                        this.connectionLineStyle.SelectedLine = NM_LINE.STRAIGHT;
                    }
                }
                // LinkLine
                panelLink.Enabled = hasOnlyConverted;
                // The Shadow bar is disabled on every refresh, whatever the selection.
                panelShadow.Enabled = false;
            } finally {
                ignoreChange = false;
            }
        }

        /// <summary>
        /// Shared by OnSelectionChanged and every edit handler. Only OnSelectionChanged sets it, so
        /// edits made by the user always reach the selection.
        /// </summary>
        private bool ignoreChange;
        /// <summary>
        /// Each edit handler returns while ignoreChange is set, applies the control's value to
        /// every selected graphic, then calls OnSelectionChanged so the controls show the resulting
        /// mixed or uniform state.
        /// </summary>
        private void checkInheritFill_CheckedChanged( object sender, CheckBoxChangeEventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            // Without a map there is nothing to edit, and no refresh is done either.
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                // Link lines are skipped by the fill and line-colour handlers; other graphics are
                // redirected to their branch's main graphic by the same rule the refresh uses to
                // read them.
                if ( gra is NMLinkLine )
                    continue;
                NMGraphic graphic = gra;
                // Graphics outside their branch's linked graphics are written through the main
                // graphic. Two such graphics in one branch therefore set the same main graphic
                // twice, with the same value.
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                graphic.PublicSetInheritsFill( this.checkInheritFill.Checked );
            }
            // The refresh runs with ignoreChange set, so assigning checkInheritFill.Checked there
            // does not re-enter this handler.
            this.OnSelectionChanged();
        }

        private void checkDrawFill_CheckedChanged( object sender, CheckBoxChangeEventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                if ( gra is NMLinkLine )
                    continue;
                NMGraphic graphic = gra;
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                // The value applied is the checkbox state as read at this point, for every graphic
                // in the loop.
                graphic.PublicSetDrawsFill( this.checkDrawFill.Checked );
            }
            this.OnSelectionChanged();
        }

        private void fillColorWell_WellColorChanged( object sender, EventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                if ( gra is NMLinkLine )
                    continue;
                NMGraphic graphic = gra;
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                // The well's Color is converted back to NSColor by an explicit cast, then applied
                // through the same main-graphic redirection the refresh uses to read.
                graphic.PublicSetFillColor( ( NSColor )this.fillColorWell.WellColor );
            }
            this.OnSelectionChanged();
        }

        /// <summary>
        /// The line checkboxes use Click rather than CheckedChanged; the ignoreChange check still
        /// guards the write.
        /// </summary>
        private void checkInheritLine_Click( object sender, EventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                if ( gra is NMLinkLine )
                    continue;
                NMGraphic graphic = gra;
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                // Applies the same redirection as the fill handlers, with the stroke setter in
                // place of the fill one.
                graphic.PublicSetInheritsStroke( this.checkInheritLine.Checked );
            }
            this.OnSelectionChanged();
        }

        private void checkDrawLine_Click( object sender, EventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                if ( gra is NMLinkLine )
                    continue;
                NMGraphic graphic = gra;
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                // Because link lines are skipped, they keep drawing their stroke even when Draw
                // Line is cleared for the selection.
                graphic.PublicSetDrawsStroke( this.checkDrawLine.Checked );
            }
            this.OnSelectionChanged();
        }

        private void lineColorWell_WellColorChanged( object sender, EventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                if ( gra is NMLinkLine )
                    continue;
                NMGraphic graphic = gra;
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                // Link lines keep their own colour here, which matches their exclusion from the
                // line-colour state in the refresh.
                graphic.PublicSetStrokeColor( ( NSColor )this.lineColorWell.WellColor );
            }
            this.OnSelectionChanged();
        }

        private void lineStyle_ValueChanged( object sender, EventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                NMGraphic graphic = gra;
                // Unlike the other handlers, link lines are not skipped here and are restyled
                // themselves, matching how their stroke style is read.
                if ( !gra.Branch().LinkedGraphics().ContainsObject( gra ) && !( gra is NMLinkLine ) ) {
                    graphic = gra.Branch().MainGraphic();
                }
                // The enum is passed as an int; the refresh casts StrokeStyle back to NM_LINE, so
                // the two directions use the same numbering.
                graphic.PublicSetStrokeStyle( ( int )this.lineStyle.SelectedLine );
            }
            this.OnSelectionChanged();
        }
        private void connectionLineStyle_ValueChanged( object sender, EventArgs e )
        {
            if ( this.ignoreChange )
                return;
            NMMap map = this.Map;
            if ( map == null )
                return;
            NSArray selectedGraphics = map.SelectedGraphics();
            foreach ( NMGraphic gra in selectedGraphics ) {
                if ( gra is NMLinkLine )
                    continue;
                // Only graphics outside their branch's linked graphics are handled; the connection
                // of their branch is restyled, not the graphic.
                if ( gra.Branch().LinkedGraphics().ContainsObject( gra ) )
                    continue;
                // Branches with no connection graphic, or with a title connection, are skipped.
                // This matches the refresh, which never enables the box for them alone.
                if ( gra.Branch().ConnectionGraphic() == null || gra.Branch().ConnectionGraphic() is NMTitleConnection )
                    continue;
                // Several selected graphics in one branch restyle the same connection repeatedly,
                // each time with the same value.
                gra.Branch().ConnectionGraphic().PublicSetStrokeStyle( ( int )this.connectionLineStyle.SelectedLine );
            }
            this.OnSelectionChanged();
        }
        #endregion
        /// <summary>
        /// Cached style popup panel. It stays null until the first style popup, and
        /// buttonStyles_PopupContainerLoad replaces it only once it is disposed.
        /// </summary>
        private AppearanceStylePanel stylePanel;
    }
}
