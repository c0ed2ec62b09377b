/*
 * Toolbar panel for adding branches to the current map, all of one branch class held in
 * _branchType. The class starts from the maps document's graphic class identifier, or from the
 * preferences when no document exists. It can be changed through a popup
 * BranchStyleControlVertical opened from the first button. Picking a class repaints the button
 * images and, when the checkbox is ticked, writes the class back to the document. The add handlers
 * create children or siblings of that class, the suggest handlers hand off to the current view,
 * and UpdateUI re-evaluates enabled buttons on construction and on each selection change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.Plugins;
using ZendeRel.Controls;

namespace SyvoRa.Panels
{
    public class BranchAddPanelBase : BasePanel
    {
        /// <summary>
        /// Branch class every add handler passes to the map, cast to int; it also selects which
        /// image set the buttons show.
        /// </summary>
        protected GRAPHIC_CLASS _branchType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonXBaseChangeBranchType = new ButtonXBase();
            this.buttonXBaseAddChild = new ButtonXBase();
            this.buttonXBaseAddSibling = new ButtonXBase();
            this.buttonXBaseSuggestChild = new ButtonXBase();
            this.buttonXBaseSuggestSibling = new ButtonXBase();
            this.checkBoxUpdateDefaultBranchType = new System.Windows.Forms.CheckBox();
            this.buttonXBaseAddChildAtCursor = new ButtonXBase();
            this.SuspendLayout();
            // buttonXBaseChangeBranchType
            this.buttonXBaseChangeBranchType.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseChangeBranchType.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseChangeBranchType.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXBaseChangeBranchType.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseChangeBranchType.Image = UIImages.tOvalBranch;
            this.buttonXBaseChangeBranchType.Location = new System.Drawing.Point(3, 3);
            this.buttonXBaseChangeBranchType.Name = "buttonXBaseChangeBranchType";
            this.buttonXBaseChangeBranchType.ShowAddImage = false;
            this.buttonXBaseChangeBranchType.ShowCursorFullSize = false;
            this.buttonXBaseChangeBranchType.ShowCursorIndicator = false;
            this.buttonXBaseChangeBranchType.ShowDeleteCross = false;
            this.buttonXBaseChangeBranchType.ShowPopupIndicator = true;
            this.buttonXBaseChangeBranchType.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseChangeBranchType.TabIndex = 0;
            this.buttonXBaseChangeBranchType.FilteredMouseUp += new System.EventHandler(this.buttonXBaseChangeBranchType_Click);
            // buttonXBaseAddChild
            this.buttonXBaseAddChild.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddChild.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXBaseAddChild.DrawnCursorStyle = System.Windows.Forms.Cursors.SizeAll;
            this.buttonXBaseAddChild.Image = UIImages.tOvalBranch;
            this.buttonXBaseAddChild.Location = new System.Drawing.Point(98, 3);
            this.buttonXBaseAddChild.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseAddChild.Name = "buttonXBaseAddChild";
            this.buttonXBaseAddChild.ShowAddImage = false;
            this.buttonXBaseAddChild.ShowCursorFullSize = false;
            this.buttonXBaseAddChild.ShowCursorIndicator = false;
            this.buttonXBaseAddChild.ShowDeleteCross = false;
            this.buttonXBaseAddChild.ShowPopupIndicator = false;
            this.buttonXBaseAddChild.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddChild.TabIndex = 2;
            this.buttonXBaseAddChild.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddChild_Click);
            // buttonXBaseAddSibling
            this.buttonXBaseAddSibling.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddSibling.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXBaseAddSibling.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseAddSibling.Image = UIImages.tOvalBranch;
            this.buttonXBaseAddSibling.Location = new System.Drawing.Point(141, 3);
            this.buttonXBaseAddSibling.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseAddSibling.Name = "buttonXBaseAddSibling";
            this.buttonXBaseAddSibling.ShowAddImage = false;
            this.buttonXBaseAddSibling.ShowCursorFullSize = false;
            this.buttonXBaseAddSibling.ShowCursorIndicator = false;
            this.buttonXBaseAddSibling.ShowDeleteCross = false;
            this.buttonXBaseAddSibling.ShowPopupIndicator = false;
            this.buttonXBaseAddSibling.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddSibling.TabIndex = 3;
            this.buttonXBaseAddSibling.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddSibling_Click);
            // buttonXBaseSuggestChild
            this.buttonXBaseSuggestChild.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseSuggestChild.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSuggestChild.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXBaseSuggestChild.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseSuggestChild.Image = UIImages.tOvalBranch;
            this.buttonXBaseSuggestChild.Location = new System.Drawing.Point(184, 3);
            this.buttonXBaseSuggestChild.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseSuggestChild.Name = "buttonXBaseSuggestChild";
            this.buttonXBaseSuggestChild.ShowAddImage = false;
            this.buttonXBaseSuggestChild.ShowCursorFullSize = false;
            this.buttonXBaseSuggestChild.ShowCursorIndicator = false;
            this.buttonXBaseSuggestChild.ShowDeleteCross = false;
            this.buttonXBaseSuggestChild.ShowPopupIndicator = false;
            this.buttonXBaseSuggestChild.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseSuggestChild.TabIndex = 4;
            this.buttonXBaseSuggestChild.FilteredMouseUp += new System.EventHandler(this.buttonXBaseSuggestChild_Click);
            // buttonXBaseSuggestSibling
            this.buttonXBaseSuggestSibling.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseSuggestSibling.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseSuggestSibling.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXBaseSuggestSibling.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseSuggestSibling.Image = UIImages.tOvalBranch;
            this.buttonXBaseSuggestSibling.Location = new System.Drawing.Point(227, 3);
            this.buttonXBaseSuggestSibling.Margin = new System.Windows.Forms.Padding(1);
            this.buttonXBaseSuggestSibling.Name = "buttonXBaseSuggestSibling";
            this.buttonXBaseSuggestSibling.ShowAddImage = false;
            this.buttonXBaseSuggestSibling.ShowCursorFullSize = false;
            this.buttonXBaseSuggestSibling.ShowCursorIndicator = false;
            this.buttonXBaseSuggestSibling.ShowDeleteCross = false;
            this.buttonXBaseSuggestSibling.ShowPopupIndicator = false;
            this.buttonXBaseSuggestSibling.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseSuggestSibling.TabIndex = 5;
            this.buttonXBaseSuggestSibling.FilteredMouseUp += new System.EventHandler(this.buttonXBaseSuggestSibling_Click);
            // checkBoxUpdateDefaultBranchType
            this.checkBoxUpdateDefaultBranchType.AutoSize = true;
            this.checkBoxUpdateDefaultBranchType.Checked = true;
            this.checkBoxUpdateDefaultBranchType.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUpdateDefaultBranchType.Location = new System.Drawing.Point(3, 48);
            this.checkBoxUpdateDefaultBranchType.Name = "checkBoxUpdateDefaultBranchType";
            this.checkBoxUpdateDefaultBranchType.Size = new System.Drawing.Size(155, 17);
            this.checkBoxUpdateDefaultBranchType.TabIndex = 6;
            this.checkBoxUpdateDefaultBranchType.Text = "Update default branch type";
            this.checkBoxUpdateDefaultBranchType.UseVisualStyleBackColor = true;
            // buttonXBaseAddChildAtCursor
            this.buttonXBaseAddChildAtCursor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXBaseAddChildAtCursor.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseAddChildAtCursor.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXBaseAddChildAtCursor.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonXBaseAddChildAtCursor.Image = UIImages.tOvalBranch;
            this.buttonXBaseAddChildAtCursor.Location = new System.Drawing.Point(50, 3);
            this.buttonXBaseAddChildAtCursor.Name = "buttonXBaseAddChildAtCursor";
            this.buttonXBaseAddChildAtCursor.ShowAddImage = false;
            this.buttonXBaseAddChildAtCursor.ShowCursorFullSize = false;
            this.buttonXBaseAddChildAtCursor.ShowCursorIndicator = true;
            this.buttonXBaseAddChildAtCursor.ShowDeleteCross = false;
            this.buttonXBaseAddChildAtCursor.ShowPopupIndicator = false;
            this.buttonXBaseAddChildAtCursor.Size = new System.Drawing.Size(41, 40);
            this.buttonXBaseAddChildAtCursor.TabIndex = 1;
            this.buttonXBaseAddChildAtCursor.FilteredMouseUp += new System.EventHandler(this.buttonXBaseAddChildAtCursor_Click);
            // BranchAddPanelBase
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.checkBoxUpdateDefaultBranchType);
            this.Controls.Add(this.buttonXBaseSuggestSibling);
            this.Controls.Add(this.buttonXBaseSuggestChild);
            this.Controls.Add(this.buttonXBaseAddSibling);
            this.Controls.Add(this.buttonXBaseAddChild);
            this.Controls.Add(this.buttonXBaseAddChildAtCursor);
            this.Controls.Add(this.buttonXBaseChangeBranchType);
            this.Name = "BranchAddPanelBase";
            this.Size = new System.Drawing.Size(273, 70);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IContainer components;
    	protected ButtonXBase buttonXBaseChangeBranchType;
    	protected ButtonXBase buttonXBaseAddChild;
    	protected ButtonXBase buttonXBaseAddSibling;
    	protected ButtonXBase buttonXBaseSuggestChild;
    	protected ButtonXBase buttonXBaseSuggestSibling;
    	protected CheckBox checkBoxUpdateDefaultBranchType;
    	protected ButtonXBase buttonXBaseAddChildAtCursor;
        /// <summary>
        /// One style control per panel, reused by each popup the change-type button opens; its
        /// BranchTypeSelected event is wired only in the context constructor.
        /// </summary>
        private BranchStyleControlVertical branchStyleControl = new BranchStyleControlVertical();
		
        /// <summary>
        /// Designer constructor: it neither hooks the style control nor sets _branchType, so the
        /// type stays the enum's default value.
        /// </summary>
        [DesignOnly(true)]
        public BranchAddPanelBase()
            : base()
        {
            InitializeComponent();            
        }

        public BranchAddPanelBase(IUIContext context)
            : base(context)
        {
            InitializeComponent();
            checkBoxUpdateDefaultBranchType.Text = MsgStr.UpdateDefaultBranchType;

            branchStyleControl.BorderStyle = BorderStyle.FixedSingle;
            branchStyleControl.BranchTypeSelected += this.branchStyleControl_SelectedBranchTypeChanged;
			
            if (context.GetMapsDocument() != null)
            {                
                _branchType = (GRAPHIC_CLASS)Context.GetMapsDocument().GraphicClassIdentifier();      
            }
            else
            {                
                _branchType = (GRAPHIC_CLASS)NMPreferences.cls_BranchType();            
            }
            // For any of the four classes UpdateButtonImages handles, this replaces the designer's
            // oval images with the chosen class's set.
            UpdateUI();
			
        }

        
        private void branchStyleControl_SelectedBranchTypeChanged(object sender, BranchTypeSelectionChangedEventArgs e)
        {

            PopupManager.Shared.Popdown(branchStyleControl);
        	_branchType = e.GetGRAPHIC_CLASS();
            UpdateButtonImages(e.GetGRAPHIC_CLASS());
            // The document default changes only when the checkbox is ticked and a document exists;
            // the panel's own _branchType changes regardless.
            if (checkBoxUpdateDefaultBranchType.Checked
                && Context.GetMapsDocument() != null)
            {
            	Context.GetMapsDocument().SetMDGraphicClassIdentifier((int)e.GetGRAPHIC_CLASS());
            }
        }

        /// <summary>
        /// Three buttons (change type, add at cursor, add child) share one image, and the other
        /// three get sibling and suggest variants; for example GRAPHIC_RECTANGLE puts
        /// tRectangleBranch on the first three. Any class not listed leaves the current images
        /// untouched.
        /// </summary>
        private void UpdateButtonImages(GRAPHIC_CLASS type)
        {
            switch (type)
            {
                case GRAPHIC_CLASS.GRAPHIC_BRANCH:
                    buttonXBaseChangeBranchType.Image = buttonXBaseAddChildAtCursor.Image = buttonXBaseAddChild.Image = UIImages.tLineBranch;
                    buttonXBaseAddSibling.Image = UIImages.tSiblingLineBranch;
                    buttonXBaseSuggestChild.Image = UIImages.tSuggestLineBranch;
                    buttonXBaseSuggestSibling.Image = UIImages.tSuggestSiblingLineBranch;
                    break;
                case GRAPHIC_CLASS.GRAPHIC_RECTANGLE:
                    buttonXBaseChangeBranchType.Image = buttonXBaseAddChildAtCursor.Image = buttonXBaseAddChild.Image = UIImages.tRectangleBranch;
                    buttonXBaseAddSibling.Image = UIImages.tSiblingRectangleBranch;
                    buttonXBaseSuggestChild.Image = UIImages.tSuggestRectangleBranch;
                    buttonXBaseSuggestSibling.Image = UIImages.tSuggestSiblingRectangleBranch;
                    break;
                case GRAPHIC_CLASS.GRAPHIC_OVAL:
                    buttonXBaseChangeBranchType.Image = buttonXBaseAddChildAtCursor.Image = buttonXBaseAddChild.Image = UIImages.tOvalBranch;
                    buttonXBaseAddSibling.Image = UIImages.tSiblingOvalBranch;
                    buttonXBaseSuggestChild.Image = UIImages.tSuggestOvalBranch;
                    buttonXBaseSuggestSibling.Image = UIImages.tSuggestSiblingOvalBranch;
                    break;
                case GRAPHIC_CLASS.GRAPHIC_FLEXIBRANCH:
                    buttonXBaseChangeBranchType.Image = buttonXBaseAddChildAtCursor.Image = buttonXBaseAddChild.Image = UIImages.tFlexiBranch;
                    buttonXBaseAddSibling.Image = UIImages.tSiblingFlexiBranch;
                    buttonXBaseSuggestChild.Image = UIImages.tSuggestFlexiBranch;
                    buttonXBaseSuggestSibling.Image = UIImages.tSuggestSiblingFlexiBranch;
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Selection changes can enable or disable the sibling buttons, so enablement and images
        /// are refreshed after the base handling.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            UpdateUI();
            UpdateButtonImages(_branchType);
        }

        private void UpdateUI()
        {
            // True only with a map, a non-null selection list and at least one selected branch; an
            // empty list counts as no selection.
            bool isAnyBranchSelected 
                        = Context.GetCurrentMap() != null
                          && Context.GetCurrentMap().SelectedBranches() != null
                          && Context.GetCurrentMap().SelectedBranches().Count() != 0;
            
            // Both suggest buttons first follow the plugin flag, and the sibling one is then
            // narrowed by selection. Example: plugin on and nothing selected gives SuggestChild
            // enabled, with SuggestSibling and AddSibling disabled. The two add-child buttons are
            // not touched here.
            buttonXBaseSuggestChild.Enabled
                =buttonXBaseSuggestSibling.Enabled 
                = PluginManager.IsWordSuggestPluginEnabled;
            
            buttonXBaseAddSibling.Enabled = isAnyBranchSelected;
            buttonXBaseSuggestSibling.Enabled = 
                PluginManager.IsWordSuggestPluginEnabled 
                ? isAnyBranchSelected 
                : false;
            
            UpdateButtonImages(_branchType);
        }


        #region UI handlers

        
        private void buttonXBaseChangeBranchType_Click(object sender, EventArgs e)
        {

            // A new PopupControl wraps the shared style control on each click and is placed over
            // this button's bounds.
            PopupControl PopupHolder = new PopupControl(branchStyleControl);
            PopupHolder.Popup(this, buttonXBaseChangeBranchType.Bounds);
        }
        
        private void buttonXBaseAddChildAtCursor_Click(object sender, System.EventArgs e)
        {
            if (Context.GetCurrentMap() != null
                && Context.CurrentView != null)
            {
                // The child is created at the client point where the context menu was last shown,
                // then the view scrolls so the new selection is visible.
                Context.GetCurrentMap().PublicCreateChildrenOfTypeCustomBranchNameAtLocation((int)_branchType, null, Context.LastContextMenuShownClientLocation);
                Context.CurrentView.ScrollSelectionToVisible();
            }
            // Runs whether or not a branch was created.
            OnWorkDone();
        }

        private void buttonXBaseAddChild_Click(object sender, System.EventArgs e)
        {
            // Unlike the sibling handler, this checks only that the selection list exists, not
            // that it has entries.
            if (Context.GetCurrentMap() != null
                && Context.GetCurrentMap().SelectedBranches() != null)
            {
                Context.GetCurrentMap().PublicCreateChildrenOfTypeCustomBranchName((int)_branchType, null);
            }
           	OnWorkDone();
        }

        private void buttonXBaseAddSibling_Click(object sender, System.EventArgs e)
        {
            if (Context.GetCurrentMap() != null
                && Context.GetCurrentMap().SelectedBranches() != null
                && Context.GetCurrentMap().SelectedBranches().Count() > 0)
            {
                Context.GetCurrentMap().PublicCreateSiblingsOfTypeCustomBranchName((int)_branchType, null);
            }
            OnWorkDone();
        }

        
        private void buttonXBaseSuggestChild_Click(object sender, System.EventArgs e)
        {
            // OnWorkDone is called before the suggestion starts; false here and true in the
            // sibling handler pick which kind SuggestBranch produces.
            OnWorkDone();
            Context.CurrentView.SuggestBranch(false);
        }

        private void buttonXBaseSuggestSibling_Click(object sender, System.EventArgs e)
        {
            OnWorkDone();
            Context.CurrentView.SuggestBranch(true);
        }
        #endregion
    }
}
