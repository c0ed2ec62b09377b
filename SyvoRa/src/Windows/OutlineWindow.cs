/*
 * Shows the current maps document as an editable outline in a tool window with a DotNetBar
 * toolbar. The constructor runs the designer setup, docks an OutlineView over the space the dock
 * sites leave, and hooks the view's editor events so the Text menu follows whichever cell is being
 * edited. Delete and Ctrl+arrow keys go to an OutlineBarManager built from this window. When the
 * base class reports a new document, the outline is rebound and the window is retitled with the
 * file name. When the current view changes, the outline's FilterMap is set to that view's
 * document.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using MineTro;
using MineTro.GUI;
using MineTro.Datas;
using ZendeRel.Tree;
using ZendeRel.Controls;
using DevComponents.DotNetBar;
using NRichEdit;
using ZendeRel.DotNetBar;
using ZendeRel.Text;



namespace SyvoRa.Windows
{
	/// <summary>
	/// Helper window that displays and edits the map document as an outline.
	/// </summary>
	public class OutlineWindow : HelperWindow
	{
		#region Toolbar Definitions

		/// <summary>
		/// The designer gives this manager four bar dock sites and four toolbar dock sites; of
		/// these, only dockSite3 holds a bar (bar2), along the top.
		/// </summary>
		private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.DockSite barBottomDockSite;
		private DevComponents.DotNetBar.DockSite barLeftDockSite;
		private DevComponents.DotNetBar.DockSite barRightDockSite;
		private DevComponents.DotNetBar.DockSite barTopDockSite;
		private DevComponents.DotNetBar.DockSite dockSite1;
		private DevComponents.DotNetBar.DockSite dockSite2;
		private DevComponents.DotNetBar.DockSite dockSite3;
		private DevComponents.DotNetBar.Bar bar2;
		private DevComponents.DotNetBar.ButtonItem bAddChildren;
		private DevComponents.DotNetBar.ButtonItem bAddSibling;
		private DevComponents.DotNetBar.ButtonItem bDeleteSelection;
		private DevComponents.DotNetBar.ButtonItem bMoveUp;
		private DevComponents.DotNetBar.ButtonItem bMoveDown;
		private DevComponents.DotNetBar.ButtonItem bMoveLeft;
		private DevComponents.DotNetBar.ButtonItem bMoveRight;
		private DevComponents.DotNetBar.ButtonItem bIndent;
		private DevComponents.DotNetBar.ButtonItem bOutdent;
		private DevComponents.DotNetBar.ButtonItem bGroup;
		private DevComponents.DotNetBar.ButtonItem bUngroup;
		private DevComponents.DotNetBar.ButtonItem bExpand;
		private DevComponents.DotNetBar.ButtonItem bCollapse;
		private DevComponents.DotNetBar.ButtonItem bExpandCompletely;
		private DevComponents.DotNetBar.ButtonItem bCollapseCompletely;
		private DevComponents.DotNetBar.ButtonItem bExpandAll;
		private DevComponents.DotNetBar.ButtonItem bCollapseAll;

		/// <summary>
		/// UpdateMenu rebinds this item to the TextView of the cell being edited, or to null when
		/// no edit is active.
		/// </summary>
		private NRichEdit.TextMenuItem menuTextButton;
		private DevComponents.DotNetBar.ButtonItem bFontSmaller;
		private DevComponents.DotNetBar.ButtonItem bFontBigger;
		private DevComponents.DotNetBar.ComboBoxItem comboFontSize;
		private DevComponents.DotNetBar.ButtonItem bNoUnderline;
		private DevComponents.DotNetBar.ButtonItem bSingleUnderline;
		private DevComponents.DotNetBar.ButtonItem bDoubleUnderline;
		private DevComponents.DotNetBar.ButtonItem containerUnderlineColor;
		private DevComponents.DotNetBar.ButtonItem bNoStrikethrough;
		private DevComponents.DotNetBar.ButtonItem bSingleStrikethrough;
		private DevComponents.DotNetBar.ButtonItem bDoubleStrikethrough;
		private DevComponents.DotNetBar.ButtonItem containerStrikethroughColor;
		private DevComponents.DotNetBar.ButtonItem bDefaultBaseline;
		private DevComponents.DotNetBar.ButtonItem bRaiseBaseLine;
		private DevComponents.DotNetBar.ButtonItem bLowerBaseline;
		private DevComponents.DotNetBar.ControlContainerItem ccBaselineTracker;
		private DevComponents.DotNetBar.ButtonItem bNoKerning;
		private DevComponents.DotNetBar.ButtonItem bTightenKerning;
		private DevComponents.DotNetBar.ButtonItem bLoosenKerning;
		private DevComponents.DotNetBar.ControlContainerItem ccKerningTracker;
		private DevComponents.DotNetBar.ButtonItem pLeftPara;
		private DevComponents.DotNetBar.ButtonItem bCenterPara;
		private DevComponents.DotNetBar.ButtonItem bRightPara;
		private DevComponents.DotNetBar.DockSite dockSite4;
		#endregion Toolbar Definitions

		/// <summary>
		/// Created in the constructor and never reassigned, so it is non-null for the window's
		/// lifetime.
		/// </summary>
		private MineTro.GUI.OutlineView view;
		private OutlineBarManager buttonManager;//toolbar buttons

		/// <summary>
		/// Constructor for the Outline window
		/// </summary>
		public OutlineWindow()
		{
			// This must run first, because it creates menuTextButton and the dock sites that the
			// later steps and UpdateMenu depend on.
			InitializeComponent();

			ShowInTaskbar = false;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;

			// This is only a starting title: OnDocumentChanged overwrites it with the file name,
			// Untitled, or an empty string.
			Text = MsgStr.Navigator;

			// The outline is added after InitializeComponent so the dock sites already exist.
			// BringToFront makes it dock last, so its Fill takes only the space the toolbar sites
			// leave.
			view = new OutlineView();
			view.Dock = DockStyle.Fill;
			view.Parent = this;
			view.BringToFront();
			// Starting, stopping and canceling an edit refresh the text menu, so it never stays
			// bound to a control that is no longer editing.
			view.EditorManager.EditingStarted += new EventHandler(EditorManager_EditingStarted);
			view.EditorManager.EditingStopped += new EventHandler(view_Edit);
			view.EditorManager.EditingCanceled += new EventHandler(view_Edit);
			// ProcessDialogKey calls buttonManager with no null check, so it has to exist before
			// the window handles any key.
			buttonManager=new OutlineBarManager(this);

			// Drag operations are limited to this single outline control.
			view.DragBehavior = DragBehavior.SingleDragControl;

		}

		private void EditorManager_EditingStarted(object sender, EventArgs e)
		{
			// Subscribers see this window as the sender, not the editor manager. The event fires
			// before the menu is rebound.
			if (EditingStarted != null)
				EditingStarted(this, EventArgs.Empty);
			UpdateMenu();
		}


		/// <summary>
		/// Check the internal MineTro.GUI.OutlineView
		/// </summary>
		public MineTro.GUI.OutlineView View
		{
			get { return view; }
		}

		/// <summary>
		/// Raised with this window as the sender each time the outline's editor starts editing, and
		/// before the Text menu is rebound.
		/// </summary>
		public event EventHandler EditingStarted;

		private void view_Edit(object sender, EventArgs e)
		{
			// Stop and cancel share this handler, so in both cases UpdateMenu reads view.IsEditing
			// after the change.
			UpdateMenu();
		}

		private void UpdateMenu()
		{
			// The text format menu is bound only while a cell is being edited. When the editing
			// control is not a TextView, "as" yields null and the menu is detached.
			menuTextButton.TextView = view.IsEditing ? view.EditingCell.EditingControl as TextView : null;

		}


		/// <summary>
		/// Each shortcut below runs its outline command and still passes the key to the base class,
		/// whose result decides whether the key counts as handled.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// The switch compares exact key combinations, so Ctrl+Shift+Down matches no case and
			// goes only to the base class.
			Keys k = (keyData);

			switch (k)
			{
				// No view.IsEditing check happens here, so Delete reaches buttonManager.Delete
				// even while a cell is being edited.
				case Keys.Delete:
					buttonManager.Delete();
					break;
				case Keys.Control | Keys.Down:
					// The flag gives the direction: false for Ctrl+Down, true for Ctrl+Up.
					buttonManager.SiblingMove(false);
					break;
				case Keys.Control | Keys.Up:
					buttonManager.SiblingMove(true);
					break;
				case Keys.Control | Keys.Right:
					buttonManager.MoveRight();
					break;
				case Keys.Control | Keys.Left:
					buttonManager.MoveLeft();
					break;
			}

			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Because it is internal, only code in this assembly can reach the toolbar manager through
		/// this property.
		/// </summary>
		internal DevComponents.DotNetBar.DotNetBarManager DotBar
		{
			get { return dotNetBarManager1; }
		}

		protected override void OnDocumentChanged()
		{
			// The base runs first, so Context is current before the maps document is looked up.
			base.OnDocumentChanged();
			// With no context or no maps document, the outline gets null and shows nothing.
			NMMapsDoc md = Context != null ? Context.GetMapsDocument() : null;
			// The outline is rebound before the title is computed, and it gets null when there is
			// no document.
			view.Document = md;

			// The title is reset on every document change, and stays empty when there is no
			// document.
			string text = "";
			if (md != null)
			{
				// Concatenating with "" turns a null filename into an empty string, so s is "" for
				// an unsaved map and the title becomes Untitled.
				string s = Path.GetFileNameWithoutExtension(""+md.Filename());
				// For example, a filename ending in "plan.xyz" gives s = "plan" as the title,
				// while a null filename gives "" and the title becomes Untitled.
				text = s == "" ? MsgStr.Untitled : s;
			}
			Text = text;
		}

		protected override void OnCurrentViewChanged(EventArgs e)
		{
			// The base handler runs first, so CurrentView already refers to the new view when it
			// is checked below.
			base.OnCurrentViewChanged(e);

			// With no current view the previous FilterMap is kept, not cleared.
			if (CurrentView!=null)
				view.FilterMap=CurrentView.Document;
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlineWindow));
			this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
			this.barBottomDockSite = new DevComponents.DotNetBar.DockSite();
			this.barLeftDockSite = new DevComponents.DotNetBar.DockSite();
			this.barRightDockSite = new DevComponents.DotNetBar.DockSite();
			this.dockSite4 = new DevComponents.DotNetBar.DockSite();
			this.dockSite1 = new DevComponents.DotNetBar.DockSite();
			this.dockSite2 = new DevComponents.DotNetBar.DockSite();
			this.dockSite3 = new DevComponents.DotNetBar.DockSite();
			this.bar2 = new DevComponents.DotNetBar.Bar();
			this.bAddChildren = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bAddSibling = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bDeleteSelection = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bMoveUp = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bMoveDown = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bMoveLeft = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bMoveRight = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bIndent = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bOutdent = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bGroup = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bUngroup = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bExpand = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bCollapse = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bExpandCompletely = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bCollapseCompletely = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bExpandAll = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bCollapseAll = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.menuTextButton = new NRichEdit.TextMenuItem();
			this.barTopDockSite = new DevComponents.DotNetBar.DockSite();
			this.bFontSmaller = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bFontBigger = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.comboFontSize = new DevComponents.DotNetBar.ComboBoxItem();
			this.bNoUnderline = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bSingleUnderline = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bDoubleUnderline = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.containerUnderlineColor = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bNoStrikethrough = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bSingleStrikethrough = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bDoubleStrikethrough = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.containerStrikethroughColor = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bDefaultBaseline = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bRaiseBaseLine = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bLowerBaseline = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.ccBaselineTracker = new DevComponents.DotNetBar.ControlContainerItem();
			this.bNoKerning = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bTightenKerning = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bLoosenKerning = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.ccKerningTracker = new DevComponents.DotNetBar.ControlContainerItem();
			this.pLeftPara = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bCenterPara = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.bRightPara = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.dockSite3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
			this.SuspendLayout();
			// 
			// dotNetBarManager1
			// 
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
			this.dotNetBarManager1.BottomDockSite = this.barBottomDockSite;
			this.dotNetBarManager1.DefinitionName = "";
			this.dotNetBarManager1.LeftDockSite = this.barLeftDockSite;
			this.dotNetBarManager1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.dotNetBarManager1.ParentForm = this;
			this.dotNetBarManager1.RightDockSite = this.barRightDockSite;
			this.dotNetBarManager1.ShowCustomizeContextMenu = false;
			this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite4;
			this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite1;
			this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite2;
			this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite3;
			this.dotNetBarManager1.TopDockSite = this.barTopDockSite;
			// 
			// barBottomDockSite
			// 
			this.barBottomDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.barBottomDockSite.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barBottomDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barBottomDockSite.Location = new System.Drawing.Point(0, 462);
			this.barBottomDockSite.Name = "barBottomDockSite";
			this.barBottomDockSite.Size = new System.Drawing.Size(519, 0);
			this.barBottomDockSite.TabIndex = 3;
			this.barBottomDockSite.TabStop = false;
			// 
			// barLeftDockSite
			// 
			this.barLeftDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.barLeftDockSite.Dock = System.Windows.Forms.DockStyle.Left;
			this.barLeftDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barLeftDockSite.Location = new System.Drawing.Point(0, 33);
			this.barLeftDockSite.Name = "barLeftDockSite";
			this.barLeftDockSite.Size = new System.Drawing.Size(0, 429);
			this.barLeftDockSite.TabIndex = 0;
			this.barLeftDockSite.TabStop = false;
			// 
			// barRightDockSite
			// 
			this.barRightDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.barRightDockSite.Dock = System.Windows.Forms.DockStyle.Right;
			this.barRightDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barRightDockSite.Location = new System.Drawing.Point(519, 33);
			this.barRightDockSite.Name = "barRightDockSite";
			this.barRightDockSite.Size = new System.Drawing.Size(0, 429);
			this.barRightDockSite.TabIndex = 1;
			this.barRightDockSite.TabStop = false;
			// 
			// dockSite4
			// 
			this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dockSite4.Location = new System.Drawing.Point(0, 462);
			this.dockSite4.Name = "dockSite4";
			this.dockSite4.Size = new System.Drawing.Size(519, 0);
			this.dockSite4.TabIndex = 7;
			this.dockSite4.TabStop = false;
			// 
			// dockSite1
			// 
			this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
			this.dockSite1.Location = new System.Drawing.Point(0, 33);
			this.dockSite1.Name = "dockSite1";
			this.dockSite1.Size = new System.Drawing.Size(0, 429);
			this.dockSite1.TabIndex = 4;
			this.dockSite1.TabStop = false;
			// 
			// dockSite2
			// 
			this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
			this.dockSite2.Location = new System.Drawing.Point(519, 33);
			this.dockSite2.Name = "dockSite2";
			this.dockSite2.Size = new System.Drawing.Size(0, 429);
			this.dockSite2.TabIndex = 5;
			this.dockSite2.TabStop = false;
			// 
			// dockSite3
			// 
			this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite3.Controls.Add(this.bar2);
			this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
			this.dockSite3.Location = new System.Drawing.Point(0, 0);
			this.dockSite3.Name = "dockSite3";
			this.dockSite3.Size = new System.Drawing.Size(519, 33);
			this.dockSite3.TabIndex = 6;
			this.dockSite3.TabStop = false;
			// 
			// bar2
			// 
			this.bar2.AccessibleDescription = "My Bar (bar2)";
			this.bar2.AccessibleName = "My Bar";
			this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.bar2.DockSide = DevComponents.DotNetBar.eDockSide.Top;
			this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bAddChildren,
            this.bAddSibling,
            this.bDeleteSelection,
            this.bMoveUp,
            this.bMoveDown,
            this.bMoveLeft,
            this.bMoveRight,
            this.bIndent,
            this.bOutdent,
            this.bGroup,
            this.bUngroup,
            this.bExpand,
            this.bCollapse,
            this.bExpandCompletely,
            this.bCollapseCompletely,
            this.bExpandAll,
            this.bCollapseAll,
            this.menuTextButton});
			this.bar2.ItemSpacing = -6;
			this.bar2.Location = new System.Drawing.Point(0, 0);
			this.bar2.Name = "bar2";
			this.bar2.Size = new System.Drawing.Size(484, 33);
			this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			this.bar2.TabIndex = 0;
			this.bar2.TabStop = false;
			this.bar2.Text = "My Bar";
			// 
			// bAddChildren
			// 
			this.bAddChildren.GlobalName = "bAddChildren";
			this.bAddChildren.Image = ((System.Drawing.Image)(resources.GetObject("bAddChildren.Image")));
			this.bAddChildren.Name = "bAddChildren";
			this.bAddChildren.Text = "Add Children";
			this.bAddChildren.Tooltip = "Add Children";
			// 
			// bAddSibling
			// 
			this.bAddSibling.GlobalName = "bAddSibling";
			this.bAddSibling.Image = ((System.Drawing.Image)(resources.GetObject("bAddSibling.Image")));
			this.bAddSibling.Name = "bAddSibling";
			this.bAddSibling.Text = "Add Sibling";
			this.bAddSibling.Tooltip = "Add Sibling";
			// 
			// bDeleteSelection
			// 
			this.bDeleteSelection.GlobalName = "bDeleteSelection";
			this.bDeleteSelection.Image = ((System.Drawing.Image)(resources.GetObject("bDeleteSelection.Image")));
			this.bDeleteSelection.Name = "bDeleteSelection";
			this.bDeleteSelection.Text = "Delete Selection";
			this.bDeleteSelection.Tooltip = "Delete Selection";
			// 
			// bMoveUp
			// 
			this.bMoveUp.GlobalName = "bMoveUp";
			this.bMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("bMoveUp.Image")));
			this.bMoveUp.Name = "bMoveUp";
			this.bMoveUp.Text = "Move Up";
			this.bMoveUp.Tooltip = "Move Up";
			// 
			// bMoveDown
			// 
			this.bMoveDown.GlobalName = "bMoveDown";
			this.bMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("bMoveDown.Image")));
			this.bMoveDown.Name = "bMoveDown";
			this.bMoveDown.Text = "Move Down";
			this.bMoveDown.Tooltip = "Move Down";
			// 
			// bMoveLeft
			// 
			this.bMoveLeft.GlobalName = "bMoveLeft";
			this.bMoveLeft.Image = ((System.Drawing.Image)(resources.GetObject("bMoveLeft.Image")));
			this.bMoveLeft.Name = "bMoveLeft";
			this.bMoveLeft.Text = "Move Left";
			this.bMoveLeft.Tooltip = "Move Left";
			// 
			// bMoveRight
			// 
			this.bMoveRight.GlobalName = "bMoveRight";
			this.bMoveRight.Image = ((System.Drawing.Image)(resources.GetObject("bMoveRight.Image")));
			this.bMoveRight.Name = "bMoveRight";
			this.bMoveRight.Text = "Move Right";
			this.bMoveRight.Tooltip = "Move Right";
			// 
			// bIndent
			// 
			this.bIndent.GlobalName = "bIndent";
			this.bIndent.Image = ((System.Drawing.Image)(resources.GetObject("bIndent.Image")));
			this.bIndent.Name = "bIndent";
			this.bIndent.Text = "Indent";
			this.bIndent.Tooltip = "Indent";
			// 
			// bOutdent
			// 
			this.bOutdent.GlobalName = "bOutdent";
			this.bOutdent.Image = ((System.Drawing.Image)(resources.GetObject("bOutdent.Image")));
			this.bOutdent.Name = "bOutdent";
			this.bOutdent.Text = "Outdent";
			this.bOutdent.Tooltip = "Outdent";
			// 
			// bGroup
			// 
			this.bGroup.GlobalName = "bGroup";
			this.bGroup.Image = ((System.Drawing.Image)(resources.GetObject("bGroup.Image")));
			this.bGroup.Name = "bGroup";
			this.bGroup.Text = "Group";
			this.bGroup.Tooltip = "Group";
			// 
			// bUngroup
			// 
			this.bUngroup.GlobalName = "bUngroup";
			this.bUngroup.Image = ((System.Drawing.Image)(resources.GetObject("bUngroup.Image")));
			this.bUngroup.Name = "bUngroup";
			this.bUngroup.Text = "Ungroup";
			this.bUngroup.Tooltip = "Ungroup";
			// 
			// bExpand
			// 
			this.bExpand.GlobalName = "bExpand";
			this.bExpand.Image = ((System.Drawing.Image)(resources.GetObject("bExpand.Image")));
			this.bExpand.Name = "bExpand";
			this.bExpand.Text = "Expand";
			this.bExpand.Tooltip = "Expand";
			// 
			// bCollapse
			// 
			this.bCollapse.GlobalName = "bCollapse";
			this.bCollapse.Image = ((System.Drawing.Image)(resources.GetObject("bCollapse.Image")));
			this.bCollapse.Name = "bCollapse";
			this.bCollapse.Text = "Collapse";
			this.bCollapse.Tooltip = "Collapse";
			// 
			// bExpandCompletely
			// 
			this.bExpandCompletely.GlobalName = "bExpandCompletely";
			this.bExpandCompletely.Image = ((System.Drawing.Image)(resources.GetObject("bExpandCompletely.Image")));
			this.bExpandCompletely.Name = "bExpandCompletely";
			this.bExpandCompletely.Text = "Expand Completely";
			this.bExpandCompletely.Tooltip = "Expand Completely";
			// 
			// bCollapseCompletely
			// 
			this.bCollapseCompletely.GlobalName = "bCollapseCompletely";
			this.bCollapseCompletely.Image = ((System.Drawing.Image)(resources.GetObject("bCollapseCompletely.Image")));
			this.bCollapseCompletely.Name = "bCollapseCompletely";
			this.bCollapseCompletely.Text = "Collapse Completely";
			this.bCollapseCompletely.Tooltip = "Collapse Completely";
			// 
			// bExpandAll
			// 
			this.bExpandAll.GlobalName = "bExpandAll";
			this.bExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("bExpandAll.Image")));
			this.bExpandAll.Name = "bExpandAll";
			this.bExpandAll.Text = "Expand All";
			this.bExpandAll.Tooltip = "Expand All";
			// 
			// bCollapseAll
			// 
			this.bCollapseAll.GlobalName = "bCollapseAll";
			this.bCollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("bCollapseAll.Image")));
			this.bCollapseAll.Name = "bCollapseAll";
			this.bCollapseAll.Text = "Collapse All";
			this.bCollapseAll.Tooltip = "Collapse All";
			// 
			// menuTextButton
			// 
			this.menuTextButton.GlobalName = "menuTextButton";
			this.menuTextButton.Image = ((System.Drawing.Image)(resources.GetObject("menuTextButton.Image")));
			this.menuTextButton.Name = "menuTextButton";
			this.menuTextButton.Text = "Text";
			// 
			// barTopDockSite
			// 
			this.barTopDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.barTopDockSite.Dock = System.Windows.Forms.DockStyle.Top;
			this.barTopDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barTopDockSite.Location = new System.Drawing.Point(0, 33);
			this.barTopDockSite.Name = "barTopDockSite";
			this.barTopDockSite.Size = new System.Drawing.Size(519, 0);
			this.barTopDockSite.TabIndex = 2;
			this.barTopDockSite.TabStop = false;
			// 
			// bFontSmaller
			// 
			this.bFontSmaller.AlternateShortCutText = "Ctrl+\"-\"";
			this.bFontSmaller.Category = "Text";
			this.bFontSmaller.GlobalName = "bFontSmaller";
			this.bFontSmaller.Name = "bFontSmaller";
			this.bFontSmaller.Text = "Smaller";
			// 
			// bFontBigger
			// 
			this.bFontBigger.AlternateShortCutText = "Ctrl+\"+\"";
			this.bFontBigger.Category = "Text";
			this.bFontBigger.GlobalName = "bFontBigger";
			this.bFontBigger.Name = "bFontBigger";
			this.bFontBigger.Text = "Bigger";
			// 
			// comboFontSize
			// 
			this.comboFontSize.ItemHeight = 12;
			this.comboFontSize.Name = "comboFontSize";
			// 
			// bNoUnderline
			// 
			this.bNoUnderline.GlobalName = "bNoUnderline";
			this.bNoUnderline.Image = ((System.Drawing.Image)(resources.GetObject("bNoUnderline.Image")));
			this.bNoUnderline.Name = "bNoUnderline";
			this.bNoUnderline.Text = "None";
			// 
			// bSingleUnderline
			// 
			this.bSingleUnderline.GlobalName = "bSingleUnderline";
			this.bSingleUnderline.Image = ((System.Drawing.Image)(resources.GetObject("bSingleUnderline.Image")));
			this.bSingleUnderline.Name = "bSingleUnderline";
			this.bSingleUnderline.Text = "Single";
			// 
			// bDoubleUnderline
			// 
			this.bDoubleUnderline.GlobalName = "bDoubleUnderline";
			this.bDoubleUnderline.Image = ((System.Drawing.Image)(resources.GetObject("bDoubleUnderline.Image")));
			this.bDoubleUnderline.Name = "bDoubleUnderline";
			this.bDoubleUnderline.Text = "Double";
			// 
			// containerUnderlineColor
			// 
			this.containerUnderlineColor.GlobalName = "containerUnderlineColor";
			this.containerUnderlineColor.Name = "containerUnderlineColor";
			this.containerUnderlineColor.PopupType = DevComponents.DotNetBar.ePopupType.ToolBar;
			this.containerUnderlineColor.Text = "Color";
			// 
			// bNoStrikethrough
			// 
			this.bNoStrikethrough.GlobalName = "bNoStrikethrough";
			this.bNoStrikethrough.Image = ((System.Drawing.Image)(resources.GetObject("bNoStrikethrough.Image")));
			this.bNoStrikethrough.Name = "bNoStrikethrough";
			this.bNoStrikethrough.Text = "None";
			// 
			// bSingleStrikethrough
			// 
			this.bSingleStrikethrough.GlobalName = "bSingleStrikethrough";
			this.bSingleStrikethrough.Image = ((System.Drawing.Image)(resources.GetObject("bSingleStrikethrough.Image")));
			this.bSingleStrikethrough.Name = "bSingleStrikethrough";
			this.bSingleStrikethrough.Text = "Single";
			// 
			// bDoubleStrikethrough
			// 
			this.bDoubleStrikethrough.GlobalName = "bDoubleStrikethrough";
			this.bDoubleStrikethrough.Image = ((System.Drawing.Image)(resources.GetObject("bDoubleStrikethrough.Image")));
			this.bDoubleStrikethrough.Name = "bDoubleStrikethrough";
			this.bDoubleStrikethrough.Text = "Double";
			// 
			// containerStrikethroughColor
			// 
			this.containerStrikethroughColor.GlobalName = "containerStrikethroughColor";
			this.containerStrikethroughColor.Name = "containerStrikethroughColor";
			this.containerStrikethroughColor.PopupType = DevComponents.DotNetBar.ePopupType.ToolBar;
			this.containerStrikethroughColor.Text = "Color";
			// 
			// bDefaultBaseline
			// 
			this.bDefaultBaseline.GlobalName = "bDefaultBaseline";
			this.bDefaultBaseline.Name = "bDefaultBaseline";
			this.bDefaultBaseline.Text = "Default";
			// 
			// bRaiseBaseLine
			// 
			this.bRaiseBaseLine.GlobalName = "bRaiseBaseLine";
			this.bRaiseBaseLine.Name = "bRaiseBaseLine";
			this.bRaiseBaseLine.Text = "Raise";
			// 
			// bLowerBaseline
			// 
			this.bLowerBaseline.GlobalName = "bLowerBaseline";
			this.bLowerBaseline.Name = "bLowerBaseline";
			this.bLowerBaseline.Text = "Lower";
			// 
			// ccBaselineTracker
			// 
			this.ccBaselineTracker.AllowItemResize = true;
			this.ccBaselineTracker.Control = null;
			this.ccBaselineTracker.GlobalName = "ccBaselineTracker";
			this.ccBaselineTracker.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.ccBaselineTracker.Name = "ccBaselineTracker";
			// 
			// bNoKerning
			// 
			this.bNoKerning.GlobalName = "bNoKerning";
			this.bNoKerning.Name = "bNoKerning";
			this.bNoKerning.Text = "Use None";
			// 
			// bTightenKerning
			// 
			this.bTightenKerning.GlobalName = "bTightenKerning";
			this.bTightenKerning.Name = "bTightenKerning";
			this.bTightenKerning.Text = "Tighten";
			// 
			// bLoosenKerning
			// 
			this.bLoosenKerning.GlobalName = "bLoosenKerning";
			this.bLoosenKerning.Name = "bLoosenKerning";
			this.bLoosenKerning.Text = "Loosen";
			// 
			// ccKerningTracker
			// 
			this.ccKerningTracker.AllowItemResize = true;
			this.ccKerningTracker.Control = null;
			this.ccKerningTracker.GlobalName = "ccKerningTracker";
			this.ccKerningTracker.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.ccKerningTracker.Name = "ccKerningTracker";
			// 
			// pLeftPara
			// 
			this.pLeftPara.Category = "Text";
			this.pLeftPara.GlobalName = "pLeftPara";
			this.pLeftPara.Image = ((System.Drawing.Image)(resources.GetObject("pLeftPara.Image")));
			this.pLeftPara.Name = "pLeftPara";
			this.pLeftPara.Text = "Left";
			this.pLeftPara.Tooltip = "Left Alignment";
			// 
			// bCenterPara
			// 
			this.bCenterPara.Category = "Text";
			this.bCenterPara.GlobalName = "bCenterPara";
			this.bCenterPara.Image = ((System.Drawing.Image)(resources.GetObject("bCenterPara.Image")));
			this.bCenterPara.Name = "bCenterPara";
			this.bCenterPara.Text = "Center";
			this.bCenterPara.Tooltip = "Center Alignment";
			// 
			// bRightPara
			// 
			this.bRightPara.Category = "Text";
			this.bRightPara.GlobalName = "bRightPara";
			this.bRightPara.Image = ((System.Drawing.Image)(resources.GetObject("bRightPara.Image")));
			this.bRightPara.Name = "bRightPara";
			this.bRightPara.Text = "Right";
			this.bRightPara.Tooltip = "Right Alignment";
			// 
			// OutlineWindow
			// 
			this.ClientSize = new System.Drawing.Size(519, 462);
			this.Controls.Add(this.barLeftDockSite);
			this.Controls.Add(this.barRightDockSite);
			this.Controls.Add(this.barTopDockSite);
			this.Controls.Add(this.barBottomDockSite);
			this.Controls.Add(this.dockSite1);
			this.Controls.Add(this.dockSite2);
			this.Controls.Add(this.dockSite3);
			this.Controls.Add(this.dockSite4);
			this.MinimumSize = new System.Drawing.Size(364, 324);
			this.Name = "OutlineWindow";
			this.dockSite3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
			this.ResumeLayout(false);
			
		}
		#endregion

	}


}
