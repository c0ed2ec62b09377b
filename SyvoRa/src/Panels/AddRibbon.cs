/*
 * A ribbon panel with commands that add maps, child and sibling branches, word-suggested branches,
 * link lines and attached graphics to the current document. OnSelectionChanged enables each button
 * from the current map's selection counts, whether a MapsDoc exists and whether the word-suggest
 * plugin is on. Two notification handlers, hooked in RegisterGNUstep and unhooked in
 * UnregisterGNUstep, swap button images when the document's default branch or attached-graphic
 * class changes. Each popup button builds a fresh panel when its popup loads and collapses the
 * popup when that panel raises WorkDone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using DevComponents.DotNetBar;
using DevComponents.Editors;

using ZendeRel;
using ZendeRel.DotNetBar;

using MineTro.GUI;
using MineTro.Datas;

namespace SyvoRa.Panels
{
	public class AddRibbon : DocumentRibbonPanel
	{
		private System.ComponentModel.IContainer components;
		private RibbonBar ribbonBar1;
		private NMPopupButtonItem buttonAddMap;
		private RibbonBar ribbonBar2;
		private NMPopupButtonItem buttonAddBranch;
		private NMPopupButtonItem buttonAddSibling;
		private NMPopupButtonItem buttonSuggestChild;
		private NMPopupButtonItem buttonSuggestSibling;
		private RibbonBar ribbonBar3;
		private NMPopupButtonItem buttonLinkLineMode;
		private RibbonBar ribbonBar4;
		private NMPopupButtonItem buttonAttachGraphic;

		public AddRibbon()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Tooltips are registered only at run time once the handle exists; in the designer the
		/// shared ToolTipManager is left untouched.
		/// </summary>
		protected override void CreateHandle()
		{
			base.CreateHandle();
			if (!this.DesignMode)
			{
				this.SetupTooltips();
			}
		}
		/// <summary>
		/// All seven buttons are registered with the application-wide ToolTipManager.Shared
		/// instance, not a per-panel manager.
		/// </summary>
		private void SetupTooltips()
		{
			ToolTipManager tm = ToolTipManager.Shared;

			tm.SetToolTip(this.buttonAddBranch, DefaultTooltips.AddNewBranch);
			tm.SetToolTip(this.buttonAddMap, DefaultTooltips.AddNewMap);
			tm.SetToolTip(this.buttonAddSibling, DefaultTooltips.AddNewSibling);
			tm.SetToolTip(this.buttonLinkLineMode, DefaultTooltips.AddLink);
			tm.SetToolTip(this.buttonSuggestChild, DefaultTooltips.SuggestChild);
			tm.SetToolTip(this.buttonSuggestSibling, DefaultTooltips.SuggestSibling);
			tm.SetToolTip(this.buttonAttachGraphic, DefaultTooltips.AddAttachedGraphics);
		}
		/// <summary>
		/// Each subscription here has a matching removal in UnregisterGNUstep; the two must stay
		/// paired, or the observer lists keep calling into this panel.
		/// </summary>
		protected override void RegisterGNUstep()
		{
			base.RegisterGNUstep();
			ObjectiveCBridge.Observers["DefaultBranchTypeChangedNotification"]
				+= this.NDefaultBranchTypeChanged;
			ObjectiveCBridge.Observers["DefaultGraphicTypeChangedNotification"]
				+= this.NDefaultGraphicTypeChangedNotification;
		}
		protected override void UnregisterGNUstep()
		{
			base.UnregisterGNUstep();
			ObjectiveCBridge.Observers["DefaultBranchTypeChangedNotification"]
				-= this.NDefaultBranchTypeChanged;
			ObjectiveCBridge.Observers["DefaultGraphicTypeChangedNotification"]
				-= this.NDefaultGraphicTypeChangedNotification;
		}

		protected override void OnSelectionChanged()
		{
			base.OnSelectionChanged();

			NMMap m = this.Map; //little optimization
			// l is the number of selected branches, forced to 0 when there is no map so the later
			// tests need no null checks.
			int l = (m == null) ? 0 : (int)m.SelectedBranches().Count();
			// m cannot be null here, because l == 1 is only possible when m exists and the &&
			// short-circuits first. True only when the root is the sole selection.
			bool rootSelected = (l == 1 && m.SelectedBranches().ObjectAtIndex(0) == m.Root());
			int g = (m == null) ? 0 : (int)m.SelectedGraphics().Count();

			this.buttonAddMap.Enabled = (this.MapsDoc != null);
			this.buttonAddBranch.Enabled = (m != null);
			// Siblings need a selection other than the lone root; selecting the root plus one
			// other branch gives l = 2, rootSelected false, so the button is enabled.
			this.buttonAddSibling.Enabled = l > 0 && !rootSelected;
			bool suggestEnabled = MineTro.GUI.Plugins.PluginManager.IsWordSuggestPluginEnabled;
			// The suggest buttons follow their add counterparts and also require the word-suggest
			// plugin, so they must be computed after those Enabled values are set.
			this.buttonSuggestChild.Enabled = this.buttonAddBranch.Enabled
				&& suggestEnabled;
			this.buttonSuggestSibling.Enabled = this.buttonAddSibling.Enabled
				 && suggestEnabled;
			this.buttonAttachGraphic.Enabled = (g > 0);
			this.buttonLinkLineMode.Enabled = (m != null);
		}
		#region GNUstep
		/// <summary>
		/// Reads the document's branch graphic class, or the preference default when no document is
		/// open; setting it with no document does nothing.
		/// </summary>
		[Browsable(false)]
		internal GRAPHIC_CLASS DefaultGraphicClass
		{
			get
			{
				NMMapsDoc o = this.MapsDoc;
				return (o == null) ? (GRAPHIC_CLASS)NMPreferences.cls_BranchType() : (GRAPHIC_CLASS)o.GraphicClassIdentifier();
			}
			set
			{
				NMMapsDoc o = this.MapsDoc;
				if (o == null) { return; }
				o.SetMDGraphicClassIdentifier((int)value);
			}
		}
		/// <summary>
		/// Acts only on notifications whose object is this panel's own document. Each of the four
		/// branch buttons gets the image set for the new class; any class not listed leaves the
		/// images as they are.
		/// </summary>
		private void NDefaultBranchTypeChanged(GNUstep.Foundation.NSNotification n)
		{
			GNUstep.Foundation.id o = n.Object();
			if (o == null || o != MapsDoc) { return; }
			switch (DefaultGraphicClass)
			{
				case GRAPHIC_CLASS.G_FLEXIGRAPHIC:
					buttonAddBranch.Image = UIImages.tLineBranch;
					buttonAddSibling.Image = UIImages.tSiblingLineBranch;
					buttonSuggestChild.Image = UIImages.tSuggestLineBranch;
					buttonSuggestSibling.Image = UIImages.tSuggestSiblingLineBranch;
					break;
				case GRAPHIC_CLASS.G_ORTHOGRAPHIC:
					buttonAddBranch.Image = UIImages.tRectangleBranch;
					buttonAddSibling.Image = UIImages.tSiblingRectangleBranch;
					buttonSuggestChild.Image = UIImages.tSuggestRectangleBranch;
					buttonSuggestSibling.Image = UIImages.tSuggestSiblingRectangleBranch;
					break;
				case GRAPHIC_CLASS.G_OVALGRAPHIC:
					buttonAddBranch.Image = UIImages.tOvalBranch;
					buttonAddSibling.Image = UIImages.tSiblingOvalBranch;
					buttonSuggestChild.Image = UIImages.tSuggestOvalBranch;
					buttonSuggestSibling.Image = UIImages.tSuggestSiblingOvalBranch;
					break;
				case GRAPHIC_CLASS.G_FREEHANDGRAPHIC:
					buttonAddBranch.Image = UIImages.tFlexiBranch;
					buttonAddSibling.Image = UIImages.tSiblingFlexiBranch;
					buttonSuggestChild.Image = UIImages.tSuggestFlexiBranch;
					buttonSuggestSibling.Image = UIImages.tSuggestSiblingFlexiBranch;
					break;
			}
		}
		/// <summary>
		/// Filters by document like the branch handler, but reads the attached-graphic class;
		/// unlisted classes such as G_MINDMANAGERIMAGEGRAPHIC keep the current image.
		/// </summary>
		private void NDefaultGraphicTypeChangedNotification(GNUstep.Foundation.NSNotification n)
		{
			GNUstep.Foundation.id o = n.Object();
			if (o == null || o != MapsDoc) { return; }
			switch (DefaultGraphicAttachment)
			{
				case GRAPHIC_CLASS.G_ORTHOGRAPHIC:
					buttonAttachGraphic.Image = UIImages.t1AttachRectangleGraphic;
					break;
				case GRAPHIC_CLASS.G_OVALGRAPHIC:
					buttonAttachGraphic.Image = UIImages.t1AttachGraphicOval;
					break;
				case GRAPHIC_CLASS.G_TEXTGRAPHIC:
					buttonAttachGraphic.Image = UIImages.t1AttachTextGraphic;
					break;
				case GRAPHIC_CLASS.G_IMAGEGRAPHIC:
					buttonAttachGraphic.Image = UIImages.tAttachGraphicImage;
					break;
			}
		}
		#endregion
		#region buttonAddMap
		/// <summary>
		/// Does nothing without a document; the creation is logged before the map is made.
		/// </summary>
		private void buttonAddMap_Click(object sender, EventArgs e)
		{
			NMMapsDoc o = this.MapsDoc;
			if (o == null) { return; }
			Program.AppLog.AddInformation("Creating a new map");
			NMHelper.CreateMap(o);
		}
		#endregion
		#region AddBranch
		/// <summary>
		/// A plain click adds the default children straight away; the popup offers the fuller
		/// AddBranchPanel.
		/// </summary>
		private void buttonAddBranch_Click(object sender, EventArgs e)
		{
			NMMap o = this.Map;
			if (o == null) { return; }
			o.PublicCreateDefaultChildren();
		}
		private void buttonAddBranch_PopupContainerLoad(object sender, EventArgs e)
		{
			// A new panel is made on every popup load, and its WorkDone collapses this button's
			// popup.
			AddBranchPanel atp = new AddBranchPanel(this.Context);
			atp.WorkDone += new EventHandler(this.addBranchPanel_WorkDone);
			SetupPopupPanel((sender as ButtonItem).PopupContainerControl, atp);
		}
		private void addBranchPanel_WorkDone(object sender, EventArgs e)
		{
			this.buttonAddBranch.Expanded = false;
		}
		#endregion
		#region AddSibling
		private void buttonAddSibling_Click(object sender, EventArgs e)
		{
			NMMap o = this.Map;
			if (o == null) { return; }
			o.PublicCreateDefaultSiblings();
		}
		private void buttonAddSibling_PopupContainerLoad(object sender, EventArgs e)
		{
			AddBranchPanel atp = new AddBranchPanel(this.Context);
			// The same panel in sibling mode; the button is disabled by OnSelectionChanged when
			// only the root is selected.
			atp.Siblings = true;
			atp.WorkDone += new EventHandler(this.addSiblingPanel_WorkDone);
			SetupPopupPanel((sender as ButtonItem).PopupContainerControl, atp);
		}
		private void addSiblingPanel_WorkDone(object sender, EventArgs e)
		{
			this.buttonAddSibling.Expanded = false;
		}
		#endregion
		#region Suggest
		private void buttonSuggestChild_PopupContainerLoad(object sender, EventArgs e)
		{
			AddBranchPanel atp = new AddBranchPanel(this.Context);
			// BPSMode switches the panel to the suggest variant; child versus sibling is still
			// chosen by Siblings.
			atp.BPSMode = true;
			atp.WorkDone += new EventHandler(this.suggestChildPanel_WorkDone);
			SetupPopupPanel((sender as ButtonItem).PopupContainerControl, atp);
		}
		private void suggestChildPanel_WorkDone(object sender, EventArgs e)
		{
			this.buttonSuggestChild.Expanded = false;
		}
		
		private void buttonSuggestSibling_PopupContainerLoad(object sender, EventArgs e)
		{
			AddBranchPanel atp = new AddBranchPanel(this.Context);
			atp.BPSMode = true;
			atp.Siblings = true;
			atp.WorkDone += new EventHandler(this.suggestSiblingPanel_WorkDone);
			SetupPopupPanel((sender as ButtonItem).PopupContainerControl, atp);
		}
		private void suggestSiblingPanel_WorkDone(object sender, EventArgs e)
		{
			this.buttonSuggestSibling.Expanded = false;
		}

		/// <summary>
		/// The argument selects the target: false suggests a child, true a sibling.
		/// </summary>
		private void buttonSuggestChild_Click(object sender, EventArgs e)
		{
			this.Context.CurrentView.SuggestBranch(false);
		}
		private void buttonSuggestSibling_Click(object sender, EventArgs e)
		{
			this.Context.CurrentView.SuggestBranch(true);
		}
		#endregion
		#region buttonLinkLineMode
		/// <summary>
		/// Puts the view into line-modification mode with a temporary lifetime.
		/// </summary>
		private void buttonLinkLineMode_Click(object sender, EventArgs e)
		{
			if (this.Context == null) { return; }
			this.Context.ViewMode = MineTro.GUI.NovaView.ViewMode.LineModification;
			this.Context.ViewModeLifetime = MineTro.GUI.NovaView.ViewModeLifetime.Temporary;
		}
		#endregion
		#region AttachmentAdd
		/// <summary>
		/// Mirrors DefaultGraphicClass for attached graphics, falling back to the attached-graphic
		/// preference when no document exists.
		/// </summary>
		[Browsable(false)]
		internal GRAPHIC_CLASS DefaultGraphicAttachment
		{
			get
			{
				NMMapsDoc o = this.MapsDoc;
				return (o == null) ? (GRAPHIC_CLASS)NMPreferences.cls_AttachedGraphicType() : (GRAPHIC_CLASS)o.AttachedGraphicClassIdentifier();
			}
			set
			{
				NMMapsDoc o = this.MapsDoc;
				if (o == null) { return; }
				o.SetMDAttachedGraphicClassIdentifier((int)value);
			}
		}
		/// <summary>
		/// Both image classes go through the image-attach path; a text graphic is created and then
		/// editing starts at once; any other class is added with an empty SizeF (0 by 0).
		/// </summary>
		private void buttonAttachGraphic_Click(object sender, EventArgs e)
		{
			NMMap o = this.Map;
			if (o == null) { return; }
			GRAPHIC_CLASS t = this.DefaultGraphicAttachment;
			switch (t)
			{
				case GRAPHIC_CLASS.G_IMAGEGRAPHIC:
				case GRAPHIC_CLASS.G_MINDMANAGERIMAGEGRAPHIC:
					NMHelper.AddAttachedImage(o);
					break;
				case GRAPHIC_CLASS.G_TEXTGRAPHIC:
					NMHelper.AddAttachedGraphic(o, t, new SizeF());
					this.Context.CurrentView.StartEditing();
					break;
				default:
					NMHelper.AddAttachedGraphic(o, t, new SizeF());
					break;
			}
		}
		/// <summary>
		/// Builds a fresh AddAttachedGraphicPanel each time; panel_WorkDone closes only this
		/// button's popup.
		/// </summary>
		private void buttonAttachGraphic_PopupContainerLoad(object sender, EventArgs e)
		{
			ButtonItem bi = sender as ButtonItem;
			AddAttachedGraphicPanel aap = new AddAttachedGraphicPanel(this.Context);
			aap.WorkDone += new EventHandler(this.panel_WorkDone);
			SetupPopupPanel(bi.PopupContainerControl, aap);
		}

		private void panel_WorkDone(object sender, EventArgs e) 
		{
			buttonAttachGraphic.Expanded = false;
		}
		#endregion
		#region Designer
		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base class
		/// release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds four ribbon bars holding one, four, one and one buttons, then adds them to
		/// Controls from ribbonBar4 down to ribbonBar1. Initial images show the line-branch and
		/// text-graphic variants until a notification replaces them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRibbon));
			this.ribbonBar1 = new RibbonBar();
			this.buttonAddMap = new NMPopupButtonItem();
			this.ribbonBar2 = new RibbonBar();
			this.buttonAddBranch = new NMPopupButtonItem();
			this.buttonAddSibling = new NMPopupButtonItem();
			this.buttonSuggestChild = new NMPopupButtonItem();
			this.buttonSuggestSibling = new NMPopupButtonItem();
			this.ribbonBar3 = new RibbonBar();
			this.buttonLinkLineMode = new NMPopupButtonItem();
			this.ribbonBar4 = new RibbonBar();
			this.buttonAttachGraphic = new NMPopupButtonItem();
			this.SuspendLayout();
			// 
			// ribbonBar1
			// 
			this.ribbonBar1.AccessibleDescription = null;
			this.ribbonBar1.AccessibleName = null;
			resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
			this.ribbonBar1.AutoOverflowEnabled = true;
			this.ribbonBar1.BackgroundImage = null;
			this.ribbonBar1.Font = null;
			this.ribbonBar1.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
			this.ribbonBar1.Items.AddRange(new BaseItem[] {
				this.buttonAddMap});
			this.ribbonBar1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBar1.MinimumSize = new System.Drawing.Size(72, 59);
			this.ribbonBar1.Name = "ribbonBar1";
			this.ribbonBar1.ResizeItemsToFit = false;
			this.ribbonBar1.Style = eDotNetBarStyle.Office2007;
			// 
			// buttonAddMap
			// 
			this.buttonAddMap.Image = UIImages.tMindMap;
			this.buttonAddMap.KeyTips = "M";
			this.buttonAddMap.Name = "buttonAddMap";
			resources.ApplyResources(this.buttonAddMap, "buttonAddMap");
			this.buttonAddMap.Click += new System.EventHandler(this.buttonAddMap_Click);
			// 
			// ribbonBar2
			// 
			this.ribbonBar2.AccessibleDescription = null;
			this.ribbonBar2.AccessibleName = null;
			resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
			this.ribbonBar2.AutoOverflowEnabled = true;
			this.ribbonBar2.BackgroundImage = null;
			this.ribbonBar2.Font = null;
			this.ribbonBar2.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
			this.ribbonBar2.Items.AddRange(new BaseItem[] {
				this.buttonAddBranch,
				this.buttonAddSibling,
				this.buttonSuggestChild,
				this.buttonSuggestSibling});
			this.ribbonBar2.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBar2.Name = "ribbonBar2";
			this.ribbonBar2.ResizeItemsToFit = false;
			this.ribbonBar2.Style = eDotNetBarStyle.Office2007;
			// 
			// buttonAddBranch
			// 
			this.buttonAddBranch.Image = UIImages.tLineBranch;
			this.buttonAddBranch.KeyTips = "B";
			this.buttonAddBranch.Name = "buttonAddBranch";
			this.buttonAddBranch.PopupType = ePopupType.Container;
			resources.ApplyResources(this.buttonAddBranch, "buttonAddBranch");
			this.buttonAddBranch.NMPopupContainerLoad += new System.EventHandler(this.buttonAddBranch_PopupContainerLoad);
			this.buttonAddBranch.Click += new System.EventHandler(this.buttonAddBranch_Click);
			// 
			// buttonAddSibling
			// 
			this.buttonAddSibling.Image = UIImages.tSiblingLineBranch;
			this.buttonAddSibling.KeyTips = "S";
			this.buttonAddSibling.Name = "buttonAddSibling";
			this.buttonAddSibling.PopupType = ePopupType.Container;
			resources.ApplyResources(this.buttonAddSibling, "buttonAddSibling");
			this.buttonAddSibling.NMPopupContainerLoad += new System.EventHandler(this.buttonAddSibling_PopupContainerLoad);
			this.buttonAddSibling.Click += new System.EventHandler(this.buttonAddSibling_Click);
			// 
			// buttonSuggestChild
			// 
			this.buttonSuggestChild.Image = UIImages.tSuggestLineBranch;
			this.buttonSuggestChild.Name = "buttonSuggestChild";
			this.buttonSuggestChild.PopupType = ePopupType.Container;
			resources.ApplyResources(this.buttonSuggestChild, "buttonSuggestChild");
			this.buttonSuggestChild.NMPopupContainerLoad += new System.EventHandler(this.buttonSuggestChild_PopupContainerLoad);
			this.buttonSuggestChild.Click += new System.EventHandler(this.buttonSuggestChild_Click);
			// 
			// buttonSuggestSibling
			// 
			this.buttonSuggestSibling.Image = UIImages.tSuggestSiblingLineBranch;
			this.buttonSuggestSibling.Name = "buttonSuggestSibling";
			this.buttonSuggestSibling.PopupType = ePopupType.Container;
			resources.ApplyResources(this.buttonSuggestSibling, "buttonSuggestSibling");
			this.buttonSuggestSibling.NMPopupContainerLoad += new System.EventHandler(this.buttonSuggestSibling_PopupContainerLoad);
			this.buttonSuggestSibling.Click += new System.EventHandler(this.buttonSuggestSibling_Click);
			// 
			// ribbonBar3
			// 
			this.ribbonBar3.AccessibleDescription = null;
			this.ribbonBar3.AccessibleName = null;
			resources.ApplyResources(this.ribbonBar3, "ribbonBar3");
			this.ribbonBar3.AutoOverflowEnabled = true;
			this.ribbonBar3.BackgroundImage = null;
			this.ribbonBar3.Font = null;
			this.ribbonBar3.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
			this.ribbonBar3.Items.AddRange(new BaseItem[] {
				this.buttonLinkLineMode});
			this.ribbonBar3.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBar3.MinimumSize = new System.Drawing.Size(61, 59);
			this.ribbonBar3.Name = "ribbonBar3";
			this.ribbonBar3.ResizeItemsToFit = false;
			this.ribbonBar3.Style = eDotNetBarStyle.Office2007;
			// 
			// buttonLinkLineMode
			// 
			this.buttonLinkLineMode.Image = UIImages.tLinkLine;
			this.buttonLinkLineMode.KeyTips = "L";
			this.buttonLinkLineMode.Name = "buttonLinkLineMode";
			resources.ApplyResources(this.buttonLinkLineMode, "buttonLinkLineMode");
			this.buttonLinkLineMode.Click += new System.EventHandler(this.buttonLinkLineMode_Click);
			// 
			// ribbonBar4
			// 
			this.ribbonBar4.AccessibleDescription = null;
			this.ribbonBar4.AccessibleName = null;
			resources.ApplyResources(this.ribbonBar4, "ribbonBar4");
			this.ribbonBar4.AutoOverflowEnabled = true;
			this.ribbonBar4.BackgroundImage = null;
			this.ribbonBar4.Font = null;
			this.ribbonBar4.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
			this.ribbonBar4.Items.AddRange(new BaseItem[] {
				this.buttonAttachGraphic});
			this.ribbonBar4.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ribbonBar4.MinimumSize = new System.Drawing.Size(62, 59);
			this.ribbonBar4.Name = "ribbonBar4";
			this.ribbonBar4.ResizeItemsToFit = false;
			this.ribbonBar4.Style = eDotNetBarStyle.Office2007;
			// 
			// buttonAttachGraphic
			// 
			this.buttonAttachGraphic.Image = UIImages.t1AttachTextGraphic;
			this.buttonAttachGraphic.KeyTips = "A";
			this.buttonAttachGraphic.Name = "buttonAttachGraphic";
			this.buttonAttachGraphic.PopupType = ePopupType.Container;
			resources.ApplyResources(this.buttonAttachGraphic, "buttonAttachGraphic");
			this.buttonAttachGraphic.NMPopupContainerLoad += new System.EventHandler(this.buttonAttachGraphic_PopupContainerLoad);
			this.buttonAttachGraphic.Click += new System.EventHandler(this.buttonAttachGraphic_Click);
			// 
			// AddRibbon
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ribbonBar4);
			this.Controls.Add(this.ribbonBar3);
			this.Controls.Add(this.ribbonBar2);
			this.Controls.Add(this.ribbonBar1);
			this.Font = null;
			this.Name = "AddRibbon";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
