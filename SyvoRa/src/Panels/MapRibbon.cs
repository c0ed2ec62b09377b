/*
 * Builds the map ribbon from three ribbon bars of popup buttons; when a button's popup container
 * loads, its handler builds a new settings panel with the ribbon's Context and passes it to
 * SetupPopupPanel. The ribbon enables itself only while a map is set. It subscribes to the static
 * license-change event when constructed and unsubscribes when disposed, so the screenwriter
 * button's enabled state follows the license. Tooltips are assigned after InitializeComponent
 * because they refer to the buttons it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.DotNetBar;
using ZendeRel;
using ZendeRel.DotNetBar;
using GNUstep.RichPad;
using GNUstep;
using GNUstep.Foundation;
using MineTro.GUI;
using MineTro.GUI.Serialization;
using MineTro.Strings;

namespace SyvoRa.Panels
{
	/// <summary>
	/// Summary description for MapRibbon.
	/// </summary>
	public class MapRibbon : DocumentRibbonPanel
	{
		#region UI Support
		private IContainer components = null;
		/// <summary>
		/// ribbonBarMapSetup holds the text, layout, outline numbering, worker, screenwriter and
		/// color buttons. ribbonBarMapView holds only the view options button, and
		/// ribbonBarMapCanvas holds only the canvas button.
		/// </summary>
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemTextSettings;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemLayout;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemOutlineNumbering;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemScreenWriter;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemColor;
		private DevComponents.DotNetBar.RibbonBar ribbonBarMapView;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemViewOptions;
		private DevComponents.DotNetBar.RibbonBar ribbonBarMapCanvas;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemCanvas;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemWorker;
		private DevComponents.DotNetBar.RibbonBar ribbonBarMapSetup;

		public MapRibbon() : base()
		{
			// Must run first, because RefreshLicenseSensitiveControls and SetupTooltips read
			// button fields that stay null until InitializeComponent creates them.
			InitializeComponent();
			// A static event keeps a reference to this ribbon until MapRibbon_Disposed removes the
			// handler. Removing it with a new delegate works because delegate equality compares
			// the target and the method.
			NMRuntime.OnLicenseDataChanged += new EventHandler(NMRuntime_OnLicenseDataChanged);
			Disposed += new EventHandler(MapRibbon_Disposed);
			// Called once here so the screenwriter button matches the license at construction,
			// before any change notice arrives.
			RefreshLicenseSensitiveControls();
			SetupTooltips();
		}
		#endregion
		#region Properties

		#endregion
		#region Methods
		/// <summary>
		///  Assigns Tooltip strings. Normally this is done in the InitializeComponent, but this class doesn't generate
		///  properly so it's being placed here. It should be moved to InitializeComponent in the future.
		/// </summary>
		public void SetupTooltips()
		{
			ToolTipManager ttm = ToolTipManager.Shared;
			ttm.SetToolTip(buttonItemCanvas, DefaultTooltips.ChangeMapBackground );
			ttm.SetToolTip(buttonItemColor, DefaultTooltips.EditMapColorSettings);
			ttm.SetToolTip(buttonItemLayout, DefaultTooltips.EditMapLayoutSettings);
			ttm.SetToolTip(buttonItemOutlineNumbering, DefaultTooltips.EditMapOutlineNumberingSettings);
			ttm.SetToolTip(buttonItemScreenWriter, DefaultTooltips.EditMapScreenwriterSettings);
			ttm.SetToolTip(buttonItemTextSettings, DefaultTooltips.EditMapTextSettings);
			ttm.SetToolTip(buttonItemWorker, DefaultTooltips.EditMapTaskSettings);
		}

		/// <summary>
		///  update UI for new map
		/// </summary>
		protected override void OnMapChanged()
		{
			base.OnMapChanged ();
			
			// With no map, disabling the ribbon disables its child ribbon bars, so none of the
			// buttons can open a settings panel built for a missing map.
			if ( Map == null )
			{
				if ( Enabled )
				{
					Enabled = false;
				}
			}
			else
			{
				// since map is not null lets make sure ribbon is enabled
				if ( ! Enabled )
				{
					Enabled = true;
				}
			}
		}
		#endregion

		#region Unhook events
		/// <summary>
		///  remove all event we have setup on the map
		/// </summary>
		private void MapRibbon_Disposed(object sender, EventArgs e)
		{
			// remove before all handles are set to null
			NMRuntime.OnLicenseDataChanged -= new EventHandler(NMRuntime_OnLicenseDataChanged);
			
		}
		#endregion

		#region License Methods
		/// <summary>
		///  refresh UI that is controled by the license status
		/// </summary>
		private void NMRuntime_OnLicenseDataChanged(object sender, EventArgs e)
		{
			RefreshLicenseSensitiveControls();			
		}

		/// <summary>
		///  update the UI for changes to the license
		/// </summary>
		private void RefreshLicenseSensitiveControls()
		{
			// Reads the static license flag at call time. It runs from both the constructor and
			// the license-change handler.
			buttonItemScreenWriter.Enabled = NMRuntime.ScreenwriterLicensed;
		}
		#endregion

		protected override void Dispose (bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Every button gets a Container popup and an NMPopupContainerLoad handler, so its settings
		/// panel is built only when the popup loads, not when the ribbon is built.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapRibbon));
			this.ribbonBarMapCanvas = new DevComponents.DotNetBar.RibbonBar();
			this.buttonItemCanvas = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.ribbonBarMapView = new DevComponents.DotNetBar.RibbonBar();
			this.buttonItemViewOptions = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.ribbonBarMapSetup = new DevComponents.DotNetBar.RibbonBar();
			this.buttonItemTextSettings = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemLayout = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemOutlineNumbering = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemWorker = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemScreenWriter = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemColor = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.SuspendLayout();
			// 
			// ribbonBarMapCanvas
			// 
			this.ribbonBarMapCanvas.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarMapCanvas, "ribbonBarMapCanvas");
			this.ribbonBarMapCanvas.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
			this.ribbonBarMapCanvas.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemCanvas});
			this.ribbonBarMapCanvas.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBarMapCanvas.MinimumSize = new System.Drawing.Size(73, 66);
			this.ribbonBarMapCanvas.Name = "ribbonBarMapCanvas";
			this.ribbonBarMapCanvas.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			// 
			// buttonItemCanvas
			// 
			this.buttonItemCanvas.AutoExpandOnClick = true;
			this.buttonItemCanvas.Image = ((System.Drawing.Image)(UIImages.tCanvas));
			this.buttonItemCanvas.KeyTips = "G";
			this.buttonItemCanvas.Name = "buttonItemCanvas";
			resources.ApplyResources(this.buttonItemCanvas, "buttonItemCanvas");
			this.buttonItemCanvas.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemCanvas.NMPopupContainerLoad += new System.EventHandler(this.buttonItemCanvas_PopupContainerLoad);
			// 
			// ribbonBarMapView
			// 
			this.ribbonBarMapView.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarMapView, "ribbonBarMapView");
			this.ribbonBarMapView.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemViewOptions});
			this.ribbonBarMapView.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBarMapView.Name = "ribbonBarMapView";
			this.ribbonBarMapView.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			//
			// buttonItemViewOptions
			// 
			this.buttonItemViewOptions.AutoExpandOnClick = true;
			this.buttonItemViewOptions.Image = ((System.Drawing.Image)(UIImages.tViewOptions));
			this.buttonItemViewOptions.KeyTips = "V";
			this.buttonItemViewOptions.Name = "buttonItemViewOptions";
			resources.ApplyResources(this.buttonItemViewOptions, "buttonItemViewOptions");
			this.buttonItemViewOptions.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemViewOptions.NMPopupContainerLoad += new System.EventHandler(this.buttonItemViewOptions_PopupContainerLoad);
			// 
			// ribbonBarMapSetup
			// 
			this.ribbonBarMapSetup.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarMapSetup, "ribbonBarMapSetup");
			this.ribbonBarMapSetup.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemTextSettings,
            this.buttonItemLayout,
            this.buttonItemOutlineNumbering,
            this.buttonItemWorker,
            this.buttonItemScreenWriter,
            this.buttonItemColor});
			this.ribbonBarMapSetup.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBarMapSetup.Name = "ribbonBarMapSetup";
			this.ribbonBarMapSetup.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			// 
			// buttonItemTextSettings
			// 
			this.buttonItemTextSettings.AutoExpandOnClick = true;
			this.buttonItemTextSettings.Image = ((System.Drawing.Image)(UIImages.tText));
			this.buttonItemTextSettings.KeyTips = "T";
			this.buttonItemTextSettings.Name = "buttonItemTextSettings";
			resources.ApplyResources(this.buttonItemTextSettings, "buttonItemTextSettings");
			this.buttonItemTextSettings.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemTextSettings.NMPopupContainerLoad += new System.EventHandler(this.buttonItemTextSettings_PopupContainerLoad);
			// 
			// buttonItemLayout
			// 
			this.buttonItemLayout.AutoExpandOnClick = true;
			this.buttonItemLayout.Image = ((System.Drawing.Image)(UIImages.tLayout));
			this.buttonItemLayout.KeyTips = "L";
			this.buttonItemLayout.Name = "buttonItemLayout";
			resources.ApplyResources(this.buttonItemLayout, "buttonItemLayout");
			this.buttonItemLayout.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemLayout.NMPopupContainerLoad += new System.EventHandler(this.buttonItemLayout_PopupContainerLoad);
			// 
			// buttonItemOutlineNumbering
			// 
			this.buttonItemOutlineNumbering.AutoExpandOnClick = true;
			this.buttonItemOutlineNumbering.Image = ((System.Drawing.Image)(UIImages.tOutlineNumbering));
			this.buttonItemOutlineNumbering.KeyTips = "O";
			this.buttonItemOutlineNumbering.Name = "buttonItemOutlineNumbering";
			resources.ApplyResources(this.buttonItemOutlineNumbering, "buttonItemOutlineNumbering");
			this.buttonItemOutlineNumbering.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemOutlineNumbering.NMPopupContainerLoad += new System.EventHandler(this.buttonItemOutlineNumbering_PopupContainerLoad);
			// 
			// buttonItemWorker
			// 
			this.buttonItemWorker.AutoExpandOnClick = true;
			this.buttonItemWorker.Image = ((System.Drawing.Image)(UIImages.tWorker));
			this.buttonItemWorker.KeyTips = "R";
			this.buttonItemWorker.Name = "buttonItemWorker";
			resources.ApplyResources(this.buttonItemWorker, "buttonItemWorker");
			this.buttonItemWorker.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemWorker.NMPopupContainerLoad += new System.EventHandler(this.buttonItemWorker_PopupContainerLoad);
			// 
			// buttonItemScreenWriter
			// 
			this.buttonItemScreenWriter.AutoExpandOnClick = true;
			this.buttonItemScreenWriter.Image = ((System.Drawing.Image)(UIImages.tMovieDocument));
			this.buttonItemScreenWriter.KeyTips = "S";
			this.buttonItemScreenWriter.Name = "buttonItemScreenWriter";
			resources.ApplyResources(this.buttonItemScreenWriter, "buttonItemScreenWriter");
			this.buttonItemScreenWriter.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemScreenWriter.NMPopupContainerLoad += new System.EventHandler(this.buttonItemScreenWriter_PopupContainerLoad);
			// 
			// buttonItemColor
			// 
			this.buttonItemColor.AutoExpandOnClick = true;
			this.buttonItemColor.Image = ((System.Drawing.Image)(UIImages.tColor));
			this.buttonItemColor.KeyTips = "C";
			this.buttonItemColor.Name = "buttonItemColor";
			resources.ApplyResources(this.buttonItemColor, "buttonItemColor");
			this.buttonItemColor.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonItemColor.NMPopupContainerLoad += new System.EventHandler(this.buttonItemColor_PopupContainerLoad);
			// 
			// MapRibbon
			// 
			this.Controls.Add(this.ribbonBarMapCanvas);
			this.Controls.Add(this.ribbonBarMapView);
			this.Controls.Add(this.ribbonBarMapSetup);
			this.Name = "MapRibbon";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#region popup load events
		#region Display
		/// <summary>
		/// The type check keeps the cast from failing on an unexpected sender. A fresh panel bound
		/// to the current Context is built each time the popup container loads. The handlers below
		/// follow the same pattern and differ only in the panel type.
		/// </summary>
		private void buttonItemTextSettings_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem )
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapTextSettingsPanel( Context ) );
			}
		}
		private void buttonItemLayout_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapLayoutPanel( Context ) );
			}
		}
		private void buttonItemOutlineNumbering_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapOutlineNumberingSetting( Context ) );
			}
		}
		private void buttonItemWorker_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapTaskSettingsPanel( Context ) );
			}
		}
		private void buttonItemScreenWriter_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapScreenwriterSettingsPanel( Context ) );
			}
		}
		private void buttonItemColor_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapColorSettingsPanel( Context ) );
			}
		}
		private void buttonItemViewOptions_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapViewSettingsPanel( Context ) );
			}
		}
		#endregion
		#region Canvas
		/// <summary>
		/// Kept in its own region, but handled like the display buttons: it builds a canvas
		/// settings panel for the current Context.
		/// </summary>
		private void buttonItemCanvas_PopupContainerLoad(object sender, EventArgs e)
		{
			if ( sender is ButtonItem)
			{
				ButtonItem item = sender as ButtonItem;
				SetupPopupPanel( item.PopupContainerControl, new MapCanvasSettingsPanel( Context ) );
			}
		}
		#endregion
		#endregion
	}
}
