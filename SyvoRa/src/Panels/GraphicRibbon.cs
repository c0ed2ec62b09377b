/*
 * Builds a ribbon panel for editing map graphics. It has a shape popup, a 48-pixel picture box,
 * fill, line and shadow popups, and four z-order buttons. InitializeComponent creates and wires
 * the ribbon bars. The constructor then builds the picture box, which controlPicBox takes when it
 * raises ContainerLoadControl, and assigns tooltips. Popup buttons build panels against the
 * inherited Context, and the ordering buttons act on the inherited Map's selection. Register and
 * unregister hooks follow the window handle's lifetime outside design mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MineTro;
using DevComponents.DotNetBar.Rendering;
using MineTro.Datas;

namespace SyvoRa.Panels
{
	/// <summary>
	/// Uses two inherited members: Context is passed to every popup panel, and Map is read fresh on
	/// each ordering click.
	/// </summary>
	public class GraphicRibbon : DocumentRibbonPanel
	{
		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.RibbonBar ribbonBarShape;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonShape;
		private DevComponents.DotNetBar.RibbonBar ribbonBar2;
		private DevComponents.DotNetBar.ControlContainerItem controlPicBox;
		private DevComponents.DotNetBar.RibbonBar ribbonBarAppearance;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonFill;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonStroke;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonShadow;
		private DevComponents.DotNetBar.RibbonBar ribbonBarOrdering;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonBringFront;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonBringToFront;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonSendToBack;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonSendBack;
		/// <summary>
		/// Not created in InitializeComponent, so controlPicBox.Control stays null there until
		/// ContainerLoadControl assigns this instance.
		/// </summary>
		private PictureBox picGraphic;

		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose with a non-null
			// container, but base.Dispose runs on every path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// SuspendLayout and ResumeLayout(false) bracket all the setup, so no layout pass runs
		/// until every bar and item is configured and added.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphicRibbon));
			this.ribbonBarShape = new DevComponents.DotNetBar.RibbonBar();
			this.buttonShape = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
			this.controlPicBox = new DevComponents.DotNetBar.ControlContainerItem();
			this.ribbonBarAppearance = new DevComponents.DotNetBar.RibbonBar();
			this.buttonFill = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonStroke = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonShadow = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.ribbonBarOrdering = new DevComponents.DotNetBar.RibbonBar();
			this.buttonBringFront = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonBringToFront = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonSendToBack = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonSendBack = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.SuspendLayout();
			// 
			// ribbonBarShape
			// 
			this.ribbonBarShape.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarShape, "ribbonBarShape");
			this.ribbonBarShape.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.buttonShape});
			this.ribbonBarShape.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.ribbonBarShape.Name = "ribbonBarShape";
			this.ribbonBarShape.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			// 
			// buttonShape
			// 
			this.buttonShape.AutoExpandOnClick = true;
			this.buttonShape.Image = UIImages.tGraphicShape;
			this.buttonShape.KeyTips = "S";
			this.buttonShape.Name = "buttonShape";
			resources.ApplyResources(this.buttonShape, "buttonShape");
			this.buttonShape.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonShape.NMPopupContainerLoad += new System.EventHandler(this.buttonShape_PopupContainerLoad);
			// 
			// ribbonBar2
			// 
			this.ribbonBar2.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
			this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.controlPicBox});
			this.ribbonBar2.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.ribbonBar2.Name = "ribbonBar2";
			this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.ribbonBar2.TitleVisible = false;
			// 
			// controlPicBox
			// 
			this.controlPicBox.AllowItemResize = false;
			this.controlPicBox.Control = null;
			this.controlPicBox.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlPicBox.Name = "controlPicBox";
			this.controlPicBox.ContainerLoadControl += new System.EventHandler(this.controlPicBox_ContainerLoadControl);
			// 
			// ribbonBarAppearance
			// 
			this.ribbonBarAppearance.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarAppearance, "ribbonBarAppearance");
			this.ribbonBarAppearance.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.buttonFill,
				this.buttonStroke,
				this.buttonShadow});
			this.ribbonBarAppearance.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.ribbonBarAppearance.Name = "ribbonBarAppearance";
			this.ribbonBarAppearance.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			// 
			// buttonFill
			// 
			this.buttonFill.AutoExpandOnClick = true;
			this.buttonFill.Image = ((System.Drawing.Image)(resources.GetObject("buttonFill.Image")));
			this.buttonFill.KeyTips = "F";
			this.buttonFill.Name = "buttonFill";
			resources.ApplyResources(this.buttonFill, "buttonFill");
			this.buttonFill.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonFill.NMPopupContainerLoad += new System.EventHandler(this.buttonFill_PopupContainerLoad);
			// 
			// buttonStroke
			// 
			this.buttonStroke.AutoExpandOnClick = true;
			this.buttonStroke.Image = UIImages.tGraphicPencil;
			this.buttonStroke.KeyTips = "L";
			this.buttonStroke.Name = "buttonStroke";
			resources.ApplyResources(this.buttonStroke, "buttonStroke");
			this.buttonStroke.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			this.buttonStroke.NMPopupContainerLoad += new System.EventHandler(this.buttonStroke_PopupContainerLoad);
			// 
			// buttonShadow
			// 
			this.buttonShadow.AutoExpandOnClick = true;
			this.buttonShadow.Enabled = false;
			this.buttonShadow.Image = UIImages.tGraphicShadow;
			this.buttonShadow.Name = "buttonShadow";
			this.buttonShadow.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			resources.ApplyResources(this.buttonShadow, "buttonShadow");
			this.buttonShadow.NMPopupContainerLoad += new System.EventHandler(this.buttonShadow_PopupContainerLoad);
			// 
			// ribbonBarOrdering
			// 
			this.ribbonBarOrdering.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarOrdering, "ribbonBarOrdering");
			this.ribbonBarOrdering.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.buttonBringFront,
				this.buttonBringToFront,
				this.buttonSendToBack,
				this.buttonSendBack});
			this.ribbonBarOrdering.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.ribbonBarOrdering.Name = "ribbonBarOrdering";
			this.ribbonBarOrdering.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			// 
			// buttonBringFront
			// 
			this.buttonBringFront.Image = UIImages.t1ArrangeBringFront;
			this.buttonBringFront.Name = "buttonBringFront";
			resources.ApplyResources(this.buttonBringFront, "buttonBringFront");
			this.buttonBringFront.Click += new System.EventHandler(this.buttonBringToFront_Click);
			// 
			// buttonBringToFront
			// 
			this.buttonBringToFront.Image = UIImages.t1ArrangeBringToFront;
			this.buttonBringToFront.Name = "buttonBringToFront";
			resources.ApplyResources(this.buttonBringToFront, "buttonBringToFront");
			this.buttonBringToFront.Click += new System.EventHandler(this.buttonBringFront_Click);
			// 
			// buttonSendToBack
			// 
			this.buttonSendToBack.Image = UIImages.t1ArrangeSendtoBack;
			this.buttonSendToBack.Name = "buttonSendToBack";
			resources.ApplyResources(this.buttonSendToBack, "buttonSendToBack");
			this.buttonSendToBack.Click += new System.EventHandler(this.buttonSendBack_Click);
			// 
			// buttonSendBack
			// 
			this.buttonSendBack.Image = UIImages.t1ArrangeSendBack;
			this.buttonSendBack.Name = "buttonSendBack";
			resources.ApplyResources(this.buttonSendBack, "buttonSendBack");
			this.buttonSendBack.Click += new System.EventHandler(this.buttonSendToBack_Click);
			// 
			// GraphicRibbon
			// 
			this.Controls.Add(this.ribbonBarOrdering);
			this.Controls.Add(this.ribbonBarAppearance);
			this.Controls.Add(this.ribbonBar2);
			this.Controls.Add(this.ribbonBarShape);
			this.Name = "GraphicRibbon";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		public GraphicRibbon()
		{
			this.InitializeComponent();

			// The picture box is built here, after InitializeComponent, and handed to
			// controlPicBox only when that item raises ContainerLoadControl. It must therefore
			// exist before the item loads.
			this.picGraphic = new PictureBox();
			this.picGraphic.BackColor = System.Drawing.Color.Transparent;
			this.picGraphic.SizeMode = PictureBoxSizeMode.Zoom;
			this.picGraphic.BorderStyle = BorderStyle.None;
			// With Zoom, any image is scaled to fit this 48 by 48 box while keeping its aspect
			// ratio.
			this.picGraphic.Size = new System.Drawing.Size(48, 48);
			this.picGraphic.PreviewKeyDown += new PreviewKeyDownEventHandler(picGraphic_PreviewKeyDown);
			// Clicking gives the box focus, so key events reach it.
			this.picGraphic.MouseDown += new MouseEventHandler(delegate(object sender, MouseEventArgs e)
			{
				this.picGraphic.Focus();
			});
			this.SetupTooltips();
		}

		private void SetupTooltips()
		{
			// Tooltips follow the button names rather than the crossed handler names. For example,
			// buttonBringFront gets the one-level tooltip and runs buttonBringToFront_Click, which
			// also moves one level, so text and action agree.
			ZendeRel.ToolTipManager ttMan = ZendeRel.ToolTipManager.Shared;
			ttMan.SetToolTip(this.buttonBringFront, DefaultTooltips.GraphicMoveToFront1Level);
			ttMan.SetToolTip(this.buttonBringToFront, DefaultTooltips.GraphicBringToFront);
			ttMan.SetToolTip(this.buttonSendBack, DefaultTooltips.GraphicMoveToBack1Level);
			ttMan.SetToolTip(this.buttonSendToBack, DefaultTooltips.GraphicSendToBack);

			ttMan.SetToolTip(this.buttonFill, DefaultTooltips.GraphicFillColor);
			ttMan.SetToolTip(this.buttonShadow, DefaultTooltips.GraphicShadow);

			ttMan.SetToolTip(this.buttonShape, DefaultTooltips.GraphicShape);
			ttMan.SetToolTip(this.buttonStroke, DefaultTooltips.GraphicLineColor);
		}

		/// <summary>
		/// Registration follows the window handle, so a recreated handle registers again. Design
		/// mode never registers.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!DesignMode)
			{
				this.GSRegister();
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if (!this.DesignMode)
			{
				this.GSUnregister();
			}
		}

		private void GSUnregister()
		{
		}

		private void GSRegister()
		{
		}

		#region ButtonPopUpContainer calls

		/// <summary>
		/// Each popup load builds a new panel bound to the current Context.
		/// </summary>
		private void buttonShape_PopupContainerLoad(object sender, System.EventArgs e)
		{
			ButtonItem button = sender as ButtonItem;
			// Requires sender to be a ButtonItem; otherwise button is null and reading
			// PopupContainerControl throws.
			SetupPopupPanel(button.PopupContainerControl, new GraphicShapePanel(this.Context));
		}

		private void buttonFill_PopupContainerLoad(object sender, System.EventArgs e)
		{
			ButtonItem button = sender as ButtonItem;
			SetupPopupPanel(button.PopupContainerControl, new GraphicFillPanel(this.Context));
		}

		private void buttonStroke_PopupContainerLoad(object sender, System.EventArgs e)
		{
			ButtonItem button = sender as ButtonItem;
			SetupPopupPanel(button.PopupContainerControl, new GraphicLinePanel(this.Context));
		}

		private void buttonShadow_PopupContainerLoad(object sender, System.EventArgs e)
		{
			// The shadow settings of the selected graphics are part of the colour panel.
			ButtonItem button = sender as ButtonItem;
			// The shadow popup reuses BranchColorPanel instead of a dedicated shadow panel.
			SetupPopupPanel(button.PopupContainerControl, new BranchColorPanel(this.Context));
		}
		#endregion

		private void controlPicBox_ContainerLoadControl(object sender, System.EventArgs e)
		{
			ControlContainerItem item = (ControlContainerItem)sender;

			// The same picGraphic instance is handed over on every load, so its image and handlers
			// carry across reloads.
			item.Control = picGraphic;
		}

		void picGraphic_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
		}

		/// <summary>
		/// Raised by buttonBringToFront, not buttonBringFront, because the handler names are
		/// crossed with the buttons. It moves the selection to the very front, which matches that
		/// button's tooltip. With no map open, the click does nothing.
		/// </summary>
		private void buttonBringFront_Click(object sender, EventArgs e)
		{
			// Map is copied to a local so the null check and the call see the same map.
			NMMap map = this.Map;
			if (map == null)
				return;

			map.PublicMoveSelectedGraphicsToFront();
		}

		/// <summary>
		/// Raised by buttonBringFront and moves the selection one level forward.
		/// </summary>
		private void buttonBringToFront_Click(object sender, EventArgs e)
		{
			NMMap map = this.Map;
			if (map == null)
				return;

			// Forward moves the selection one level, unlike PublicMoveSelectedGraphicsToFront,
			// which goes to the top.
			map.PublicMoveSelectedGraphicsForward();
		}

		/// <summary>
		/// Raised by buttonSendBack and moves the selection one level back.
		/// </summary>
		private void buttonSendToBack_Click(object sender, EventArgs e)
		{
			NMMap map = this.Map;
			if (map == null)
				return;

			// One level back, in contrast to PublicMoveSelectedGraphicsToBack below.
			map.PublicMoveSelectedGraphicsBack();
		}

		/// <summary>
		/// Raised by buttonSendToBack and moves the selection to the very back.
		/// </summary>
		private void buttonSendBack_Click(object sender, EventArgs e)
		{
			NMMap map = this.Map;
			if (map == null)
				return;

			map.PublicMoveSelectedGraphicsToBack();
		}
	}
}
