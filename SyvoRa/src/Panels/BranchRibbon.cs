using System;
using System.Drawing;
using DevComponents.DotNetBar;
using ZendeRel;
using ZendeRel.DotNetBar;

namespace SyvoRa.Panels
{
	/// <summary>
	/// The Branch tab: the settings panels of the selected branches (as in the branch context
	/// menu) in popups, and the branch picture controls in the ribbon itself.
	/// </summary>
	public class BranchRibbon : DocumentRibbonPanel
	{
		public BranchRibbon()
		{
			AddBar(MsgStr.BranchShape,
				PopupItem(MsgStr.Shape, UIImages.tMultiBranch, "S", DefaultTooltips.ChangeBranchType, delegate { return new BranchChangeBranchTypePanel(Context); }));
			AddBar(MsgStr.BranchView,
				PopupItem(MsgStr.Colors, UIImages.tColor, "C", DefaultTooltips.ChangeColorsBranches, delegate { return new BranchColorPanel(Context); }),
				PopupItem("Boundary", UIImages.tBorder, "B", DefaultTooltips.EditBranchBoundary, delegate { return new BranchBoundaryPanel(Context); }),
				PopupItem(MsgStr.Text, UIImages.tBranchText, "T", DefaultTooltips.ChangeBranchTextSettings, delegate { return new BranchTextSettingsPanel(Context); }));
			AddBar(MsgStr.Layout,
				PopupItem(MsgStr.Layout, UIImages.tBranchLayout, "L", DefaultTooltips.ChangeBranchLayoutOptions, delegate { return new BranchLayoutSettingsPanel(Context); }),
				PopupItem("Numbering", UIImages.tBranchOutlineNumbering, "O", DefaultTooltips.SetupBranchOutlineNumbers, delegate { return new BranchOutlineNumberingPanel(Context); }));
			AddBar(MsgStr.BranchTask,
				PopupItem("Task", UIImages.tBranchWorker, "W", DefaultTooltips.EditBranchTaskInformation, delegate { return new BranchTaskPanel(Context); }),
				PopupItem(MsgStr.Links, UIImages.tHyperlink, "H", DefaultTooltips.EditBranchHyperlinks, delegate { return new BranchHyperlinkPanel(Context); }));
			AddBar(MsgStr.Image, InlineItem(delegate { return new BranchImageSetClearButtonPanel(Context); }),
				InlineItem(delegate { return new BranchImageRibbonPanel(Context); }));
		}

		/// <summary>
		/// The tab works on the selected branches of the current map, so it needs one.
		/// </summary>
		protected override void OnMapChanged()
		{
			base.OnMapChanged();
			Enabled = Map != null;
		}

		NMPopupButtonItem PopupItem(string text, Image image, string keyTips, SuperTooltipInfo tooltip, Func<BasePanel> panel)
		{
			NMPopupButtonItem item = new NMPopupButtonItem();
			item.Text = text;
			item.Image = image;
			item.KeyTips = keyTips;
			item.AutoExpandOnClick = true;
			item.PopupType = ePopupType.Container;
			item.NMPopupContainerLoad += delegate { SetupPopupPanel(item.PopupContainerControl, panel()); };
			ToolTipManager.Shared.SetToolTip(item, tooltip);
			return item;
		}

		/// <summary>
		/// A panel shown in the ribbon itself; it is made when the bar shows it, once the context
		/// is known.
		/// </summary>
		static ControlContainerItem InlineItem(Func<BasePanel> panel)
		{
			ControlContainerItem item = new ControlContainerItem();
			item.AllowItemResize = false;
			item.MenuVisibility = eMenuVisibility.VisibleAlways;
			item.ContainerLoadControl += delegate { item.Control = panel(); };
			return item;
		}
	}
}
