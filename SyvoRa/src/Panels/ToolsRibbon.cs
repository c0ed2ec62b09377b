/*
 * Builds the Tools tab from three bars of buttons, each click acting on the current context or on
 * the global snap-lines flag. One handler, HStateChanged, keeps every button's checked state in
 * step. It listens to the static snap-lines event for the ribbon's lifetime. It listens to each
 * helper window's visibility once per context, hooked in OnMapChanged.
 */
using System;
using System.Drawing;
using DevComponents.DotNetBar;
using MineTro.GUI;
using ZendeRel;

namespace SyvoRa.Panels
{
	/// <summary>
	/// The Tools tab: find, the helper windows (each button checked while its window shows) and
	/// the snap-lines switch.
	/// </summary>
	public class ToolsRibbon : DocumentRibbonPanel
	{
		readonly ButtonItem buttonNavigator, buttonOutline, buttonToolPalette, buttonGraphicsLibrary, buttonTutor, buttonSnapLines;

		public ToolsRibbon()
		{
			AddBar(MsgStr.View,
				Item("Find", UIImages.t1Find, "F", DefaultTooltips.ToolsFind, delegate { Context.Find(); }));
			AddBar(MsgStr.Inspectors,
				buttonNavigator = Item(MsgStr.Navigator, UIImages.tWindowNavigator, "N", DefaultTooltips.ToolsNavigator, delegate { Context.NavigatorWindow.Visible = !Context.NavigatorWindow.Visible; }),
				buttonOutline = Item("Outline", UIImages.tWindowOutline, "O", DefaultTooltips.ToolsOutlineView, delegate { Context.OutlineWindow.Visible = !Context.OutlineWindow.Visible; }),
				buttonToolPalette = Item("Tools", UIImages.tToolPalette, "P", DefaultTooltips.ToolsToolPalette, delegate { Context.ToolWindow.Visible = !Context.ToolWindow.Visible; }),
				buttonGraphicsLibrary = Item(MsgStr.GraphicsLib, UIImages.tWindowGraphics, "G", DefaultTooltips.ToolsGraphicsLibrary, delegate { Context.ImagesWindow.Visible = !Context.ImagesWindow.Visible; }),
				buttonTutor = Item("Tutor", UIImages.tWindowAdornment, "U", DefaultTooltips.ToolsTutorWindow, delegate { Context.TutorWindowVisible = !Context.TutorWindowVisible; }));
			AddBar(MsgStr.SnapLines,
				buttonSnapLines = Item(MsgStr.SnapLines, UIImages.tSnapLinesOn, "L", DefaultTooltips.ToggleSnapLines, delegate { NMRuntime.SnapLines = !NMRuntime.SnapLines; }));
			NMRuntime.SnapLinesChanged += HStateChanged;
			// NMRuntime's event is static, so the handler is removed on dispose; otherwise the
			// event would keep calling into this ribbon.
			Disposed += delegate { NMRuntime.SnapLinesChanged -= HStateChanged; };
			// No context is set yet, so this call only sets the snap-lines button.
			HStateChanged(null, EventArgs.Empty);
		}

		ButtonItem Item(string text, Image image, string keyTips, SuperTooltipInfo tooltip, EventHandler click)
		{
			ButtonItem item = new ButtonItem();
			item.Text = text;
			item.Image = image;
			item.KeyTips = keyTips;
			// Clicks made before a context is set are dropped, since every click delegate above
			// dereferences Context.
			item.Click += delegate(object sender, EventArgs e) { if (Context != null) click(sender, e); };
			ToolTipManager.Shared.SetToolTip(item, tooltip);
			return item;
		}

		/// <summary>
		/// Follows the helper windows of the new context.
		/// </summary>
		protected override void OnMapChanged()
		{
			base.OnMapChanged();
			// OnMapChanged runs on both map and document changes of the context. Comparing with
			// hooked attaches the window handlers once per context rather than on every change.
			if (Context == null || hooked == Context)
				return;
			hooked = Context;
			Context.NavigatorWindow.VisibleChanged += HStateChanged;
			Context.OutlineWindow.VisibleChanged += HStateChanged;
			Context.ToolWindow.VisibleChanged += HStateChanged;
			Context.ImagesWindow.VisibleChanged += HStateChanged;
			// The anonymous delegate lets HStateChanged run on this event with a null sender.
			Context.TutorWindowVisibleChanged += delegate { HStateChanged(null, EventArgs.Empty); };
			HStateChanged(null, EventArgs.Empty);
		}

		IUIContext hooked;

		void HStateChanged(object sender, EventArgs e)
		{
			// Snap lines are set first because they do not depend on a context.
			buttonSnapLines.Checked = NMRuntime.SnapLines;
			buttonSnapLines.Image = NMRuntime.SnapLines ? UIImages.tSnapLinesOn : UIImages.tSnapLinesOff;
			if (Context == null || Context.IsDisposed)
				return;
			buttonNavigator.Checked = Context.NavigatorWindow.Visible;
			buttonOutline.Checked = Context.OutlineWindow.Visible;
			buttonToolPalette.Checked = Context.ToolWindow.Visible;
			buttonGraphicsLibrary.Checked = Context.ImagesWindow.Visible;
			buttonTutor.Checked = Context.TutorWindowVisible;
		}
	}
}
