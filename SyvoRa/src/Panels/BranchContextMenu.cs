/*
 * Builds a popup panel of sixteen buttons that act on the selected branches and graphics of the
 * current map. The constructor lays out the buttons, subscribes to the text window's visibility so
 * the notes button stays in step, and registers tooltips. UpdateUI reads the map's selection to
 * set each button's enabled state, the toggle image and one branch image, which it passes to three
 * buttons through UpdateBranchButtons. Handlers that act at once read the selection again, change
 * the map, close the popup through PopupManager.Shared and clear button checks. The other handlers
 * hand a newly built panel to ShowSubmenu together with the pressed button.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZendeRel.Controls;
using DevComponents.DotNetBar;
using MineTro.GUI;
using MineTro.Utils;
using GNUstep.Foundation;
using MineTro.Datas;
using ZendeRel;

namespace SyvoRa.Panels
{
    /// <summary>
    /// A grid of 41x40 buttons in four rows of four, each wired through FilteredMouseUp rather than
    /// Click. Buttons that act at once close the popup; the rest open a submenu panel.
    /// </summary>
    public class BranchContextMenu : ContextMenuBase
    {
        #region Windows Components

        private System.ComponentModel.IContainer components;

        #endregion
        #region Controls

        /// <summary>
        /// One field per grid cell. Columns sit at x 1, 44, 87 and 130, and rows at y 1, 43, 85 and
        /// 127. Each step is the 41 or 40 pixel button size plus 2 for the two 1-pixel margins, so
        /// the last cell ends at 130+41+2 = 173 by 127+40+2 = 169, which is the panel size.
        /// </summary>
        private ButtonXBase buttonXBaseDeleteBranch;
        private ButtonXBase buttonXBaseChangeBranchType;
        private ButtonXBase buttonXBaseToggleBranchExpanded;
        private ButtonXBase buttonXBaseAddAttachment;
        /// <summary>
        /// Enabled together with ChangeAttachmentOrder, and only when a selected graphic sits in
        /// its own branch's linked graphics.
        /// </summary>
        private ButtonXBase buttonXBaseRemoveAttachment;
        private ButtonXBase buttonXBaseChangeAttachmentOrder;
        private ButtonXBase buttonXBaseAddLinkLine;
        private ButtonXBase buttonXBaseChangeColors;
        private ButtonXBase buttonXBaseEditBoundary;
        private ButtonXBase buttonXBaseChangeText;
        private ButtonXBase buttonXBaseSetupOutlineNumbering;
        private ButtonXBase buttonXBaseChangeBranchLayoutOptions;
        private ButtonXBase buttonXBaseEditBranchTaskInformation;
        private ButtonXBase buttonXBaseEditBranchHyperlinks;
        /// <summary>
        /// Its Checked state mirrors the text window's Visible flag. Both the VisibleChanged
        /// handler and UpdateUI set it.
        /// </summary>
        private ButtonXBase buttonXBaseShowBranchNotes;
        /// <summary>
        /// First in tab order (TabIndex 0), in the top-left cell. Its image is replaced by
        /// UpdateBranchButtons along with DeleteBranch's and ChangeBranchType's.
        /// </summary>
        private ButtonXBase buttonXBaseAddBranch;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose and only when it has been set.
            // Base disposal runs afterwards in either case.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each button and sets its image, cell position, 41x40 size, tab order and display
        /// flags, then hooks its FilteredMouseUp to the matching handler and adds it to the panel.
        /// The eleven buttons with ShowPopupIndicator set are exactly the ones whose handlers open
        /// a submenu. AddBranch, DeleteBranch, ChangeBranchType and ToggleBranchExpanded get no
        /// image here; UpdateUI supplies theirs. Layout stays suspended until all controls are
        /// added.
        /// </summary>
        void InitializeComponent()
        {
            this.buttonXBaseRemoveAttachment = new ButtonXBase();
            this.buttonXBaseToggleBranchExpanded = new ButtonXBase();
            this.buttonXBaseChangeBranchType = new ButtonXBase();
            this.buttonXBaseDeleteBranch = new ButtonXBase();
            this.buttonXBaseAddBranch = new ButtonXBase();
            this.buttonXBaseShowBranchNotes = new ButtonXBase();
            this.buttonXBaseEditBranchHyperlinks = new ButtonXBase();
            this.buttonXBaseEditBranchTaskInformation = new ButtonXBase();
            this.buttonXBaseChangeBranchLayoutOptions = new ButtonXBase();
            this.buttonXBaseSetupOutlineNumbering = new ButtonXBase();
            this.buttonXBaseChangeText = new ButtonXBase();
            this.buttonXBaseEditBoundary = new ButtonXBase();
            this.buttonXBaseChangeColors = new ButtonXBase();
            this.buttonXBaseAddLinkLine = new ButtonXBase();
            this.buttonXBaseChangeAttachmentOrder = new ButtonXBase();
            this.buttonXBaseAddAttachment = new ButtonXBase();
            this.SuspendLayout();
            // 
            // buttonXBaseRemoveAttachment
            // 
            this.buttonXBaseRemoveAttachment.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseRemoveAttachment.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseRemoveAttachment.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseRemoveAttachment.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseRemoveAttachment.Image = global::SyvoRa.UIImages.PaperClip;
            this.buttonXBaseRemoveAttachment.Location = new System.Drawing.Point(44, 43);
            this.buttonXBaseRemoveAttachment.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseRemoveAttachment.Name = "buttonXBaseRemoveAttachment";
            this.buttonXBaseRemoveAttachment.ShowAddImage = false;
            this.buttonXBaseRemoveAttachment.ShowCursorFullSize = false;
            this.buttonXBaseRemoveAttachment.ShowCursorIndicator = false;
            this.buttonXBaseRemoveAttachment.ShowDeleteCross = true;
            this.buttonXBaseRemoveAttachment.ShowPopupIndicator = false;
            this.buttonXBaseRemoveAttachment.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseRemoveAttachment.TabIndex = 5;
            this.buttonXBaseRemoveAttachment.FilteredMouseUp += new System.EventHandler(this.buttonXBaseRemoveAttachment_Click);
            // 
            // buttonXBaseToggleBranchExpanded
            // 
            this.buttonXBaseToggleBranchExpanded.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseToggleBranchExpanded.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseToggleBranchExpanded.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseToggleBranchExpanded.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseToggleBranchExpanded.Location = new System.Drawing.Point(130, 1);
            this.buttonXBaseToggleBranchExpanded.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseToggleBranchExpanded.Name = "buttonXBaseToggleBranchExpanded";
            this.buttonXBaseToggleBranchExpanded.ShowAddImage = false;
            this.buttonXBaseToggleBranchExpanded.ShowCursorFullSize = false;
            this.buttonXBaseToggleBranchExpanded.ShowCursorIndicator = false;
            this.buttonXBaseToggleBranchExpanded.ShowDeleteCross = false;
            this.buttonXBaseToggleBranchExpanded.ShowPopupIndicator = false;
            this.buttonXBaseToggleBranchExpanded.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseToggleBranchExpanded.TabIndex = 3;
            this.buttonXBaseToggleBranchExpanded.FilteredMouseUp += new System.EventHandler(this.buttonXBaseToggleBranchExpanded_Click);
            // 
            // buttonXBaseChangeBranchType
            // 
            this.buttonXBaseChangeBranchType.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeBranchType.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeBranchType.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseChangeBranchType.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeBranchType.Location = new System.Drawing.Point(87, 1);
            this.buttonXBaseChangeBranchType.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeBranchType.Name = "buttonXBaseChangeBranchType";
            this.buttonXBaseChangeBranchType.ShowAddImage = false;
            this.buttonXBaseChangeBranchType.ShowCursorFullSize = false;
            this.buttonXBaseChangeBranchType.ShowCursorIndicator = false;
            this.buttonXBaseChangeBranchType.ShowDeleteCross = false;
            this.buttonXBaseChangeBranchType.ShowPopupIndicator = true;
            this.buttonXBaseChangeBranchType.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeBranchType.TabIndex = 2;
            this.buttonXBaseChangeBranchType.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeBranchType_Click);
            // 
            // buttonXBaseDeleteBranch
            // 
            this.buttonXBaseDeleteBranch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseDeleteBranch.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseDeleteBranch.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseDeleteBranch.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseDeleteBranch.Location = new System.Drawing.Point(44, 1);
            this.buttonXBaseDeleteBranch.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseDeleteBranch.Name = "buttonXBaseDeleteBranch";
            this.buttonXBaseDeleteBranch.ShowAddImage = false;
            this.buttonXBaseDeleteBranch.ShowCursorFullSize = false;
            this.buttonXBaseDeleteBranch.ShowCursorIndicator = false;
            this.buttonXBaseDeleteBranch.ShowDeleteCross = true;
            this.buttonXBaseDeleteBranch.ShowPopupIndicator = false;
            this.buttonXBaseDeleteBranch.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseDeleteBranch.TabIndex = 1;
            this.buttonXBaseDeleteBranch.FilteredMouseUp += new System.EventHandler(this.buttonXBaseDeleteBranch_Click);
            // 
            // buttonXBaseAddBranch
            // 
            this.buttonXBaseAddBranch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddBranch.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddBranch.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseAddBranch.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseAddBranch.Location = new System.Drawing.Point(1, 1);
            this.buttonXBaseAddBranch.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseAddBranch.Name = "buttonXBaseAddBranch";
            this.buttonXBaseAddBranch.ShowAddImage = true;
            this.buttonXBaseAddBranch.ShowCursorFullSize = false;
            this.buttonXBaseAddBranch.ShowCursorIndicator = false;
            this.buttonXBaseAddBranch.ShowDeleteCross = false;
            this.buttonXBaseAddBranch.ShowPopupIndicator = true;
            this.buttonXBaseAddBranch.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddBranch.TabIndex = 0;
            this.buttonXBaseAddBranch.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddBranch_Click);
            // 
            // buttonXBaseShowBranchNotes
            // 
            this.buttonXBaseShowBranchNotes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseShowBranchNotes.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseShowBranchNotes.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseShowBranchNotes.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseShowBranchNotes.Image = global::SyvoRa.UIImages.tWindowNotes;
            this.buttonXBaseShowBranchNotes.Location = new System.Drawing.Point(130, 127);
            this.buttonXBaseShowBranchNotes.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseShowBranchNotes.Name = "buttonXBaseShowBranchNotes";
            this.buttonXBaseShowBranchNotes.ShowAddImage = false;
            this.buttonXBaseShowBranchNotes.ShowCursorFullSize = false;
            this.buttonXBaseShowBranchNotes.ShowCursorIndicator = false;
            this.buttonXBaseShowBranchNotes.ShowDeleteCross = false;
            this.buttonXBaseShowBranchNotes.ShowPopupIndicator = false;
            this.buttonXBaseShowBranchNotes.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseShowBranchNotes.TabIndex = 15;
            this.buttonXBaseShowBranchNotes.FilteredMouseUp += new System.EventHandler(this.buttonXBaseShowBranchNotes_Click);
            // 
            // buttonXBaseEditBranchHyperlinks
            // 
            this.buttonXBaseEditBranchHyperlinks.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseEditBranchHyperlinks.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseEditBranchHyperlinks.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseEditBranchHyperlinks.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseEditBranchHyperlinks.Image = global::SyvoRa.UIImages.tHyperlink;
            this.buttonXBaseEditBranchHyperlinks.Location = new System.Drawing.Point(87, 127);
            this.buttonXBaseEditBranchHyperlinks.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseEditBranchHyperlinks.Name = "buttonXBaseEditBranchHyperlinks";
            this.buttonXBaseEditBranchHyperlinks.ShowAddImage = false;
            this.buttonXBaseEditBranchHyperlinks.ShowCursorFullSize = false;
            this.buttonXBaseEditBranchHyperlinks.ShowCursorIndicator = false;
            this.buttonXBaseEditBranchHyperlinks.ShowDeleteCross = false;
            this.buttonXBaseEditBranchHyperlinks.ShowPopupIndicator = true;
            this.buttonXBaseEditBranchHyperlinks.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseEditBranchHyperlinks.TabIndex = 14;
            this.buttonXBaseEditBranchHyperlinks.FilteredMouseUp += new System.EventHandler(this.buttonXBaseEditBranchHyperlinks_Click);
            // 
            // buttonXBaseEditBranchTaskInformation
            // 
            this.buttonXBaseEditBranchTaskInformation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseEditBranchTaskInformation.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseEditBranchTaskInformation.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseEditBranchTaskInformation.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseEditBranchTaskInformation.Image = global::SyvoRa.UIImages.tBranchWorker;
            this.buttonXBaseEditBranchTaskInformation.Location = new System.Drawing.Point(44, 127);
            this.buttonXBaseEditBranchTaskInformation.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseEditBranchTaskInformation.Name = "buttonXBaseEditBranchTaskInformation";
            this.buttonXBaseEditBranchTaskInformation.ShowAddImage = false;
            this.buttonXBaseEditBranchTaskInformation.ShowCursorFullSize = false;
            this.buttonXBaseEditBranchTaskInformation.ShowCursorIndicator = false;
            this.buttonXBaseEditBranchTaskInformation.ShowDeleteCross = false;
            this.buttonXBaseEditBranchTaskInformation.ShowPopupIndicator = true;
            this.buttonXBaseEditBranchTaskInformation.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseEditBranchTaskInformation.TabIndex = 13;
            this.buttonXBaseEditBranchTaskInformation.FilteredMouseUp += new System.EventHandler(this.buttonXBaseEditBranchTaskInformation_Click);
            // 
            // buttonXBaseChangeBranchLayoutOptions
            // 
            this.buttonXBaseChangeBranchLayoutOptions.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeBranchLayoutOptions.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeBranchLayoutOptions.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseChangeBranchLayoutOptions.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeBranchLayoutOptions.Image = global::SyvoRa.UIImages.tBranchLayout;
            this.buttonXBaseChangeBranchLayoutOptions.Location = new System.Drawing.Point(1, 127);
            this.buttonXBaseChangeBranchLayoutOptions.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeBranchLayoutOptions.Name = "buttonXBaseChangeBranchLayoutOptions";
            this.buttonXBaseChangeBranchLayoutOptions.ShowAddImage = false;
            this.buttonXBaseChangeBranchLayoutOptions.ShowCursorFullSize = false;
            this.buttonXBaseChangeBranchLayoutOptions.ShowCursorIndicator = false;
            this.buttonXBaseChangeBranchLayoutOptions.ShowDeleteCross = false;
            this.buttonXBaseChangeBranchLayoutOptions.ShowPopupIndicator = true;
            this.buttonXBaseChangeBranchLayoutOptions.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeBranchLayoutOptions.TabIndex = 12;
            this.buttonXBaseChangeBranchLayoutOptions.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeBranchLayoutOptions_Click);
            // 
            // buttonXBaseSetupOutlineNumbering
            // 
            this.buttonXBaseSetupOutlineNumbering.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseSetupOutlineNumbering.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSetupOutlineNumbering.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseSetupOutlineNumbering.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseSetupOutlineNumbering.Image = global::SyvoRa.UIImages.tBranchOutlineNumbering;
            this.buttonXBaseSetupOutlineNumbering.Location = new System.Drawing.Point(130, 85);
            this.buttonXBaseSetupOutlineNumbering.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseSetupOutlineNumbering.Name = "buttonXBaseSetupOutlineNumbering";
            this.buttonXBaseSetupOutlineNumbering.ShowAddImage = false;
            this.buttonXBaseSetupOutlineNumbering.ShowCursorFullSize = false;
            this.buttonXBaseSetupOutlineNumbering.ShowCursorIndicator = false;
            this.buttonXBaseSetupOutlineNumbering.ShowDeleteCross = false;
            this.buttonXBaseSetupOutlineNumbering.ShowPopupIndicator = true;
            this.buttonXBaseSetupOutlineNumbering.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseSetupOutlineNumbering.TabIndex = 11;
            this.buttonXBaseSetupOutlineNumbering.FilteredMouseUp += new System.EventHandler(this.buttonXBaseSetupOutlineNumbering_Click);
            // 
            // buttonXBaseChangeText
            // 
            this.buttonXBaseChangeText.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeText.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeText.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseChangeText.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeText.Image = global::SyvoRa.UIImages.tBranchText;
            this.buttonXBaseChangeText.Location = new System.Drawing.Point(87, 85);
            this.buttonXBaseChangeText.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeText.Name = "buttonXBaseChangeText";
            this.buttonXBaseChangeText.ShowAddImage = false;
            this.buttonXBaseChangeText.ShowCursorFullSize = false;
            this.buttonXBaseChangeText.ShowCursorIndicator = false;
            this.buttonXBaseChangeText.ShowDeleteCross = false;
            this.buttonXBaseChangeText.ShowPopupIndicator = true;
            this.buttonXBaseChangeText.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeText.TabIndex = 10;
            this.buttonXBaseChangeText.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeText_Click);
            // 
            // buttonXBaseEditBoundary
            // 
            this.buttonXBaseEditBoundary.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseEditBoundary.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseEditBoundary.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseEditBoundary.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseEditBoundary.Image = global::SyvoRa.UIImages.tBorder;
            this.buttonXBaseEditBoundary.Location = new System.Drawing.Point(44, 85);
            this.buttonXBaseEditBoundary.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseEditBoundary.Name = "buttonXBaseEditBoundary";
            this.buttonXBaseEditBoundary.ShowAddImage = false;
            this.buttonXBaseEditBoundary.ShowCursorFullSize = false;
            this.buttonXBaseEditBoundary.ShowCursorIndicator = false;
            this.buttonXBaseEditBoundary.ShowDeleteCross = false;
            this.buttonXBaseEditBoundary.ShowPopupIndicator = true;
            this.buttonXBaseEditBoundary.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseEditBoundary.TabIndex = 9;
            this.buttonXBaseEditBoundary.FilteredMouseUp += new System.EventHandler(this.buttonXBaseEditBoundary_Click);
            // 
            // buttonXBaseChangeColors
            // 
            this.buttonXBaseChangeColors.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeColors.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeColors.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseChangeColors.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeColors.Image = global::SyvoRa.UIImages.tColor;
            this.buttonXBaseChangeColors.Location = new System.Drawing.Point(1, 85);
            this.buttonXBaseChangeColors.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeColors.Name = "buttonXBaseChangeColors";
            this.buttonXBaseChangeColors.ShowAddImage = false;
            this.buttonXBaseChangeColors.ShowCursorFullSize = false;
            this.buttonXBaseChangeColors.ShowCursorIndicator = false;
            this.buttonXBaseChangeColors.ShowDeleteCross = false;
            this.buttonXBaseChangeColors.ShowPopupIndicator = true;
            this.buttonXBaseChangeColors.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeColors.TabIndex = 8;
            this.buttonXBaseChangeColors.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeColors_Click);
            // 
            // buttonXBaseAddLinkLine
            // 
            this.buttonXBaseAddLinkLine.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddLinkLine.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddLinkLine.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseAddLinkLine.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseAddLinkLine.Image = global::SyvoRa.UIImages.tLinkLine;
            this.buttonXBaseAddLinkLine.Location = new System.Drawing.Point(130, 43);
            this.buttonXBaseAddLinkLine.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseAddLinkLine.Name = "buttonXBaseAddLinkLine";
            this.buttonXBaseAddLinkLine.ShowAddImage = false;
            this.buttonXBaseAddLinkLine.ShowCursorFullSize = false;
            this.buttonXBaseAddLinkLine.ShowCursorIndicator = false;
            this.buttonXBaseAddLinkLine.ShowDeleteCross = false;
            this.buttonXBaseAddLinkLine.ShowPopupIndicator = false;
            this.buttonXBaseAddLinkLine.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddLinkLine.TabIndex = 7;
            this.buttonXBaseAddLinkLine.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddLinkLine_Click);
            // 
            // buttonXBaseChangeAttachmentOrder
            // 
            this.buttonXBaseChangeAttachmentOrder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeAttachmentOrder.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeAttachmentOrder.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseChangeAttachmentOrder.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeAttachmentOrder.Image = global::SyvoRa.UIImages.pArrangeAttached;
            this.buttonXBaseChangeAttachmentOrder.Location = new System.Drawing.Point(87, 43);
            this.buttonXBaseChangeAttachmentOrder.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseChangeAttachmentOrder.Name = "buttonXBaseChangeAttachmentOrder";
            this.buttonXBaseChangeAttachmentOrder.ShowAddImage = false;
            this.buttonXBaseChangeAttachmentOrder.ShowCursorFullSize = false;
            this.buttonXBaseChangeAttachmentOrder.ShowCursorIndicator = false;
            this.buttonXBaseChangeAttachmentOrder.ShowDeleteCross = false;
            this.buttonXBaseChangeAttachmentOrder.ShowPopupIndicator = true;
            this.buttonXBaseChangeAttachmentOrder.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeAttachmentOrder.TabIndex = 6;
            this.buttonXBaseChangeAttachmentOrder.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeAttachmentOrder_Click);
            // 
            // buttonXBaseAddAttachment
            // 
            this.buttonXBaseAddAttachment.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddAttachment.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddAttachment.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.buttonXBaseAddAttachment.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseAddAttachment.Image = global::SyvoRa.UIImages.PaperClip;
            this.buttonXBaseAddAttachment.Location = new System.Drawing.Point(1, 43);
            this.buttonXBaseAddAttachment.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseAddAttachment.Name = "buttonXBaseAddAttachment";
            this.buttonXBaseAddAttachment.ShowAddImage = false;
            this.buttonXBaseAddAttachment.ShowCursorFullSize = false;
            this.buttonXBaseAddAttachment.ShowCursorIndicator = false;
            this.buttonXBaseAddAttachment.ShowDeleteCross = false;
            this.buttonXBaseAddAttachment.ShowPopupIndicator = true;
            this.buttonXBaseAddAttachment.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddAttachment.TabIndex = 4;
            this.buttonXBaseAddAttachment.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddAttachment_Click);
            // 
            // BranchContextMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonXBaseShowBranchNotes);
            this.Controls.Add(this.buttonXBaseEditBranchHyperlinks);
            this.Controls.Add(this.buttonXBaseEditBranchTaskInformation);
            this.Controls.Add(this.buttonXBaseChangeBranchLayoutOptions);
            this.Controls.Add(this.buttonXBaseSetupOutlineNumbering);
            this.Controls.Add(this.buttonXBaseChangeText);
            this.Controls.Add(this.buttonXBaseEditBoundary);
            this.Controls.Add(this.buttonXBaseChangeColors);
            this.Controls.Add(this.buttonXBaseAddLinkLine);
            this.Controls.Add(this.buttonXBaseChangeAttachmentOrder);
            this.Controls.Add(this.buttonXBaseRemoveAttachment);
            this.Controls.Add(this.buttonXBaseAddAttachment);
            this.Controls.Add(this.buttonXBaseToggleBranchExpanded);
            this.Controls.Add(this.buttonXBaseChangeBranchType);
            this.Controls.Add(this.buttonXBaseDeleteBranch);
            this.Controls.Add(this.buttonXBaseAddBranch);
            this.DoubleBuffered = true;
            this.Name = "BranchContextMenu";
            this.Size = new System.Drawing.Size(173, 169);
            this.ResumeLayout(false);
        }

        public BranchContextMenu(IUIContext context) : base(context)
        {
            // This must run before SetupTooltips, which passes the button fields to the tooltip
            // manager and would otherwise pass null references.
            InitializeComponent();

            // Keeps the notes button's checked state matching the text window however that window
            // gets shown or hidden.
            context.TextWindow.VisibleChanged += new EventHandler(TextCommand_VisibleChanged);

            SetupTooltips();
        }

        /// <summary>
        /// Reads the window's current Visible value instead of flipping the check, so repeated
        /// events still leave the button matching the window.
        /// </summary>
        void TextCommand_VisibleChanged(object sender, EventArgs e)
        {
            buttonXBaseShowBranchNotes.Checked = Context.TextWindow.Visible;
        }

        void SetupTooltips()
        {
            // A tooltip is registered on every one of the sixteen buttons with the shared manager.
            // The texts come from DefaultTooltips.
            ToolTipManager t = ToolTipManager.Shared;

            t.SetToolTip(buttonXBaseAddBranch, DefaultTooltips.AddNewBranch);
            t.SetToolTip(buttonXBaseChangeBranchType, DefaultTooltips.ChangeBranchType);
            t.SetToolTip(buttonXBaseDeleteBranch, DefaultTooltips.DeleteSelectedBranch);
            t.SetToolTip(buttonXBaseToggleBranchExpanded, DefaultTooltips.HideShowChildrenBranches);
            t.SetToolTip(buttonXBaseAddAttachment, DefaultTooltips.AddAttachedGraphics);
            t.SetToolTip(buttonXBaseRemoveAttachment, DefaultTooltips.DeleteAttachedGraphics);
            t.SetToolTip(buttonXBaseChangeAttachmentOrder, DefaultTooltips.OrderAttachedGraphics);
            t.SetToolTip(buttonXBaseAddLinkLine, DefaultTooltips.AddLink);
            t.SetToolTip(buttonXBaseChangeColors, DefaultTooltips.ChangeColorsGraphicsBranches);
            t.SetToolTip(buttonXBaseEditBoundary, DefaultTooltips.EditBranchBoundary);
            t.SetToolTip(buttonXBaseChangeText, DefaultTooltips.ChangeBranchTextSettings);
            t.SetToolTip(buttonXBaseSetupOutlineNumbering, DefaultTooltips.SetupBranchOutlineNumbers);
            t.SetToolTip(buttonXBaseChangeBranchLayoutOptions, DefaultTooltips.ChangeBranchLayoutOptions);
            t.SetToolTip(buttonXBaseEditBranchTaskInformation, DefaultTooltips.EditBranchTaskInformation);
            t.SetToolTip(buttonXBaseEditBranchHyperlinks, DefaultTooltips.EditBranchHyperlinks);
            t.SetToolTip(buttonXBaseShowBranchNotes, DefaultTooltips.ToggleNotesWindow);
        }

        public override void UpdateUI()
        {
            // The base update runs first, so the values set below win over any the base sets on
            // the same properties.
            base.UpdateUI();

            // With no current map, UpdateUI leaves every button in whatever state it last had.
            NMMap map = Context.GetCurrentMap();
            if(map != null)
            {
                NSArray branches = map.SelectedBranches();
                // One chained assignment gives all the branch-editing buttons the same state:
                // enabled only when at least one branch is selected.
                buttonXBaseChangeColors.Enabled = 
                    buttonXBaseChangeBranchType.Enabled = 
                    buttonXBaseDeleteBranch.Enabled =
                    buttonXBaseEditBoundary.Enabled =
                    buttonXBaseEditBoundary.Enabled =
                    buttonXBaseChangeText.Enabled =
                    buttonXBaseChangeBranchLayoutOptions.Enabled = 
                    buttonXBaseSetupOutlineNumbering.Enabled =
                    buttonXBaseToggleBranchExpanded.Enabled = 
                    (branches.Count() != 0);

                // -1 serves as the marker for "no branch seen yet". For example, selecting two
                // OVAL branches and then a LINE one leaves branchType at OVAL's value and sameType
                // false, so the multi-branch image is used.
                int branchType = -1;
                bool sameType = true;

                // Example: with three selected branches, two with hidden children and one without,
                // hiddenChildren is 2 and shownChildren 1, so the toggle shows the expand image.
                int hiddenChildren = 0;
                int shownChildren = 0;
                bool selectedGraphicAttached = false;

                // Kept in step here as well as in the VisibleChanged handler, so the checked state
                // is right even if the window changed while this menu was not listening.
                buttonXBaseShowBranchNotes.Checked = Context.TextWindow.Visible;

                foreach(NMMapBranch branch in branches)
                {
                    // Each selected branch counts once toward either the hidden or the shown
                    // tally; the majority picks the toggle image below.
                    if(branch.ChildrenHidden())
                        hiddenChildren++;
                    else
                        shownChildren++;

                    // The first branch seeds branchType; after that sameType only ever goes from
                    // true to false, so one differing branch is enough to fall back to the
                    // multi-branch image.
                    if(branchType == -1)
                        branchType = branch.BranchType();
                    else if(sameType)
                        sameType = branchType == branch.BranchType();
                }

                // selectedGraphicAttached is always false here, so this scan runs on every update;
                // it stops at the first selected graphic found in its own branch's linked
                // graphics.
                if (!selectedGraphicAttached)
                {
                    foreach (NMGraphic g in Context.GetCurrentMap().SelectedGraphics())
                    {
                        // A graphic counts as attached when it appears in the LinkedGraphics of
                        // the branch returned by its own Branch(). RemoveAttachment uses the same
                        // test to pick what it detaches, so the button's enabled state and the
                        // click agree.
                        if (g.Branch().LinkedGraphics().ContainsObject(g))
                        {
                            selectedGraphicAttached = true;
                            break;
                        }
                    }
                }

                // Reordering and removing only make sense for a graphic already attached to its
                // branch, so both follow the same test.
                buttonXBaseChangeAttachmentOrder.Enabled = buttonXBaseRemoveAttachment.Enabled = selectedGraphicAttached;
                // Adding an attachment needs at least one selected graphic, attached or not.
                buttonXBaseAddAttachment.Enabled = Context.GetCurrentMap().SelectedGraphics().Count() != 0;

                // Ties count as hidden, so with no branches selected (0 >= 0) or an even split the
                // toggle shows the expand image.
                bool showAsHidden = hiddenChildren >= shownChildren;

                {
                    if (showAsHidden)
                        buttonXBaseToggleBranchExpanded.Image = UIImages.pExpand;
                    else
                        buttonXBaseToggleBranchExpanded.Image = UIImages.pContract;
                }

                // branchType stays -1 only when nothing is selected, which also falls through to
                // the multi-branch image.
                if (sameType && branchType != -1)
                {
                    // The stored int is cast to GRAPHIC_CLASS. Any value other than the four
                    // listed members takes the multi-branch image, the same as a mixed selection.
                    switch ((GRAPHIC_CLASS)branchType)
                    {
                        case GRAPHIC_CLASS.LINE:
                            UpdateBranchButtons(UIImages.tLineBranch);
                            break;
                        case GRAPHIC_CLASS.RECTANGLE:
                            UpdateBranchButtons(UIImages.tRectangleBranch);
                            break;
                        case GRAPHIC_CLASS.OVAL:
                            UpdateBranchButtons(UIImages.tOvalBranch);
                            break;
                        case GRAPHIC_CLASS.FLEXIBLE:
                            UpdateBranchButtons(UIImages.tFlexiBranch);
                            break;
                        default:
                            UpdateBranchButtons(UIImages.tMultiBranch);
                            break;
                    }
                }
                else
                    UpdateBranchButtons(UIImages.tMultiBranch);

                // A selection made up of only the root cannot be deleted; this runs after the
                // shared Enabled assignment above so it overrides it. A selection holding the root
                // and other branches leaves the button enabled.
                if (branches.Count() == 1 && branches.ContainsObject(map.Root()))
                {
                    buttonXBaseDeleteBranch.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The add, delete and change-type buttons share one image so they reflect the type of the
        /// current selection.
        /// </summary>
        void UpdateBranchButtons(System.Drawing.Image branchImage)
        {
            // One chained assignment keeps the three buttons from showing different images after
            // an update.
            buttonXBaseAddBranch.Image = buttonXBaseDeleteBranch.Image = buttonXBaseChangeBranchType.Image = branchImage;
        }

        #region Controls Code

        private void buttonXBaseShowBranchNotes_Click(object sender, EventArgs e)
        {
            // Flips the notes window; the VisibleChanged handler then updates this button's
            // checked state.
            Context.TextWindow.Visible = !Context.TextWindow.Visible;
            PopupManager.Shared.Popdown(this);
        }

        private void buttonXBaseAddLinkLine_Click(object sender, EventArgs e)
        {
            // The add-link mode lasts for a single use, after which the view returns to its normal
            // mode; the popup closes so the user can pick on the map.
            Context.ViewMode = NovaView.ViewMode.ADD_LINK;
            Context.ViewModeLifetime = NovaView.ViewModeLifetime.ONLY_ONCE;
            PopupManager.Shared.Popdown(this);
            // The view mode is set before the popup closes, so the mode is already active when the
            // user returns to the map.
            UnCheckAllButtons();
        }

        private void buttonXBaseChangeColors_Click(object sender, EventArgs e)
        {
            // Opens a panel for the branch colours beside the clicked button; the panel is built
            // anew on each click with the current context.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchColorPanel(Context));
            }
        }

        private void buttonXBaseEditBoundary_Click(object sender, EventArgs e)
        {
            // Same pattern as the colour button: a new panel per click, anchored to the button
            // that raised the event. The type test keeps any sender that is not a ButtonXBase from
            // reaching ShowSubmenu.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchBoundaryPanel(Context));
            }
        }

        private void buttonXBaseSetupOutlineNumbering_Click(object sender, EventArgs e)
        {
            // Opens a fresh outline-numbering panel beside the pressed button, built with the
            // current context.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchOutlineNumberingPanel(Context));
            }
        }

        private void buttonXBaseChangeText_Click(object sender, EventArgs e)
        {
            // Opens a fresh text-settings panel for the selection, placed beside the pressed
            // button.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchTextSettingsPanel(Context));
            }
        }

        private void buttonXBaseChangeBranchLayoutOptions_Click(object sender, EventArgs e)
        {
            // Opens a fresh layout-settings panel, anchored to the pressed button like the other
            // submenus.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchLayoutSettingsPanel(Context));
            }
        }

        private void buttonXBaseDeleteBranch_Click(object sender, EventArgs e)
        {
            if (Context.GetCurrentMap() != null)
            {
                // The selection is read again on click rather than trusted from the last UpdateUI,
                // and deletion only runs when it is non-empty.
                NSArray branches = Context.GetCurrentMap().SelectedBranches();

                // The array is checked for null as well as for being empty. The deletion call
                // itself takes no arguments and works on the map's own selection rather than on
                // this array.
                if (branches != null && branches.Count() > 0)
                {
                    Context.GetCurrentMap().PublicDeleteSelectedBranches();
                }

                // The popup closes whether or not anything was deleted.
                PopupManager.Shared.Popdown(this);
                CheckButton(null);
            }
        }

        private void buttonXBaseChangeBranchType_Click(object sender, EventArgs e)
        {
            // The change-type panel opens as a submenu; the button's image already reflects the
            // selection's common type from UpdateUI.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchChangeBranchTypePanel(Context));
            }
        }

        private void buttonXBaseAddBranch_Click(object sender, EventArgs e)
        {
            // The add-branch panel opens as a submenu rather than adding a branch directly, which
            // matches the popup indicator set on this button.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new BranchAddBranchPanel(Context));
            }
        }

        private void buttonXBaseToggleBranchExpanded_Click(object sender, EventArgs e)
        {
            // With no map open this handler does nothing, not even closing the popup, whereas
            // RemoveAttachment closes it regardless.
            if (Context.GetCurrentMap() != null)
            {
                NSArray branches = Context.GetCurrentMap().SelectedBranches();

                if (branches != null && branches.Count() > 0)
                {
                    // Each branch flips on its own state, so a mixed selection swaps rather than
                    // all expanding or all collapsing together.
                    foreach (NMMapBranch branch in branches)
                    {
                        branch.PublicSetChildrenHidden(!branch.ChildrenHidden());
                    }
                }

                PopupManager.Shared.Popdown(this);
                UnCheckAllButtons();
            }
        }

        private void buttonXBaseChangeAttachmentOrder_Click(object sender, EventArgs e)
        {
            // Opens a z-order control rather than a branch panel. UpdateUI enables this button
            // only when an attached graphic is selected.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new GraphicZOrderControl(Context));
            }
        }

        private void buttonXBaseRemoveAttachment_Click(object sender, EventArgs e)
        {
            if (Context.GetCurrentMap() != null)
            {
                // Only graphics found in their own branch's linked graphics are detached; any
                // other selected graphic is skipped.
                foreach (NMGraphic g in Context.GetCurrentMap().SelectedGraphics())
                {
                    // Each removal looks up the graphic's branch again through g.Branch(), so
                    // graphics attached to different branches are each detached from their own
                    // branch.
                    if (g.Branch().LinkedGraphics().ContainsObject(g))
                    {
                        // The index is looked up each time so it matches the list as it stands
                        // after earlier removals.
                        g.Branch().RemoveObjectFromLinkedGraphicsAtIndex
                            (g.Branch().LinkedGraphics().IndexOfObject(g));
                    }
                }
            }

            // Closing the popup and clearing button checks happen even when no map is open.
            PopupManager.Shared.Popdown(this);
            UnCheckAllButtons();
        }

        private void buttonXBaseAddAttachment_Click(object sender, EventArgs e)
        {
            // UpdateUI enables this button whenever any graphic is selected, so the panel may open
            // for graphics that are already attached.
            if (sender is ButtonXBase)
            {
                ShowSubmenu(sender as ButtonXBase, new AddAttachedGraphicPanel(Context));
            }
        }

        private void buttonXBaseEditBranchHyperlinks_Click(object sender, EventArgs e)
        {
            if (sender is ButtonXBase)
            {
                // The panel is built into a local first and then shown, with the same effect as
                // passing it straight to ShowSubmenu as the other submenu handlers do.
                BranchHyperlinkPanel p = new BranchHyperlinkPanel(Context);
                ShowSubmenu(sender as ButtonXBase, p);
            }
        }

        private void buttonXBaseEditBranchTaskInformation_Click(object sender, EventArgs e)
        {
            if (sender is ButtonXBase)
            {
                // Built with the current context on each click, so the task panel reflects the
                // selection at the moment the button is pressed.
                BranchTaskPanel p = new BranchTaskPanel(Context);
                ShowSubmenu(sender as ButtonXBase, p);
            }
        }

        #endregion
    }
}
