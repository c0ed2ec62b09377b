/*
 * Keeps a small palette of six tool buttons in step with the view mode of whichever IUIContext is
 * assigned, and turns button presses back into view-mode and lifetime changes on that context.
 * Setting Context subscribes to the context's mode events and a bridge notification, and each of
 * these leads to UpdateUI, which checks exactly one button and shows the mode's lifetime on it as
 * a tag. The click handlers are wired to FilteredMouseUp in InitializeComponent and only write to
 * the context; the palette redraws when the context reports the change back.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using MineTro.GUI;
using GNUstep.Foundation;
using ZendeRel.Controls;
namespace SyvoRa.Panels
{
    public partial class FloatingToolWindow : OrientableToolForm, IUIContextUser
    {
        /// <summary>
        /// Stays null until a host assigns Context; every handler that writes to the context checks
        /// it first, so the palette does nothing until then.
        /// </summary>
        private IUIContext context = null;

        public FloatingToolWindow()
        {
            InitializeComponent();
            // Forces the window handle to be created during construction, before tooltips are
            // attached or Context is set.
            CreateControl();
            // Ties the bridge observer's removal to disposal, so a closed palette no longer reacts
            // to branch-type notifications.
            Disposed += new EventHandler(FloatingToolWindow_Disposed);
            SetToolTips();
            EnableOrientation = false;
        }

        private void SetToolTips()
        {
            ZendeRel.ToolTipManager tt = ZendeRel.ToolTipManager.Shared;
            tt.SetToolTip(buttonAddBranchAtPoint, DefaultTooltips.ToolPaletteAddBranchAtCursor);
            tt.SetToolTip(buttonAddBranch, DefaultTooltips.ToolPaletteAddChildBranch);
            tt.SetToolTip(buttonAddSibling, DefaultTooltips.ToolPaletteAddSibling);
            tt.SetToolTip(buttonArrow, DefaultTooltips.ToolPaletteNormalMode);
            tt.SetToolTip(buttonHand, DefaultTooltips.ToolPalettePanMode);
            tt.SetToolTip(buttonLinkLine, DefaultTooltips.ToolPaletteLinkLine);
        }

        /// <summary>
        /// Runs the unhook even if no context was ever set, so the observer may be removed without
        /// having been added.
        /// </summary>
        private void FloatingToolWindow_Disposed(object sender, EventArgs e)
        {
            UnHookGNUStepEvents();
        }

        private void HookUpGNUStepEvents()
        {
            // The handler is added only from the Context setter while the new context is non-null,
            // and that setter removes it first whenever the old context was non-null.
            ObjectiveCBridge.Observers["DefaultBranchTypeChangedNotification"] += OnDefaultBranchTypeChanged;
        }

        private void UnHookGNUStepEvents()
        {
            ObjectiveCBridge.Observers["DefaultBranchTypeChangedNotification"] -= OnDefaultBranchTypeChanged;
        }
        /// <summary>
        /// Refreshes the add-at-point icon when the default branch type changes, but only for the
        /// document shown by the current context.
        /// </summary>
        private void OnDefaultBranchTypeChanged(NSNotification n)
        {
            if (n == null) return;
            // Context is not null-checked here: the observer is registered only while a non-null
            // context is assigned, and setting Context to null removes it first.
            if (n.Object() != context.GetMapsDocument())
            {
                return;
            }
            UpdateUI();
        }

        #region IUIContextUser Members

        public IUIContext Context
        {
            get
            {
                return context;
            }
            set
            {
                // Removes the observer registered for the previous context so that a second
                // assignment adds it only once.
                if (context != null)
                {
                    UnHookGNUStepEvents();
                }
                context = value;
                if (context != null)
                {
                    // These two subscriptions are made on each non-null assignment and are not
                    // removed in this setter.
                    context.ViewModeChanged += new EventHandler(context_ViewModeChanged);
                    context.ViewModeLifetimeChanged += new EventHandler(context_ViewModeLifetimeChanged);
                    HookUpGNUStepEvents();
                }
                // Runs even when the value is null, but UpdateUI then returns at once and leaves
                // the buttons as they were.
                UpdateUI();
            }
        }

        private void context_ViewModeLifetimeChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void context_ViewModeChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Redraws the palette from the context in two steps: the add-at-point icon from the
        /// document's graphic class, then the checked button from the view mode. With no context or
        /// no document it changes nothing.
        /// </summary>
        private void UpdateUI()
        {
            if (context != null)
            {
                if (context.GetMapsDocument() != null)
                {
                    // The identifier is cast to GRAPHIC_CLASS, so any value outside the named
                    // cases reaches the default branch.
                    switch ((GRAPHIC_CLASS)context.GetMapsDocument().GraphicClassIdentifier())
                    {
                        case GRAPHIC_CLASS.RECTANGLE_CLASS:
                            {
                                buttonAddBranchAtPoint.Image = UIImages.tRectangleBranch;
                            }
                            break;
                        case GRAPHIC_CLASS.OVAL_CLASS:
                            {
                                buttonAddBranchAtPoint.Image = UIImages.tOvalBranch;
                            }
                            break;
                        case GRAPHIC_CLASS.FLEXI_CLASS:
                            {
                                buttonAddBranchAtPoint.Image = UIImages.tFlexiBranch;
                            }
                            break;
                        // Line class and any unrecognised class share the line-branch icon.
                        case GRAPHIC_CLASS.LINE_CLASS:
                        default:
                            {
                                buttonAddBranchAtPoint.Image = UIImages.tLineBranch;
                            }
                            break;
                    }
                    // Only the four add and link modes copy the lifetime into a tag; the scroll
                    // and normal modes just check their button, which CheckButton leaves with
                    // whatever tag it already had.
                    switch (context.ViewMode)
                    {
                        case NovaView.ViewMode.ScrollView:
                            CheckButton(buttonHand);
                            break;
                        case NovaView.ViewMode.AddBranchAtPointView:
                            CheckButton(buttonAddBranchAtPoint);
                            RefreshToolButtonTag(buttonAddBranchAtPoint);
                            break;
                        case NovaView.ViewMode.AddChildView:
                            CheckButton(buttonAddBranch);
                            RefreshToolButtonTag(buttonAddBranch);
                            break;
                        case NovaView.ViewMode.AddSiblingView:
                            CheckButton(buttonAddSibling);
                            RefreshToolButtonTag(buttonAddSibling);
                            break;
                        case NovaView.ViewMode.LinkView:
                            CheckButton(buttonLinkLine);
                            RefreshToolButtonTag(buttonLinkLine);
                            break;
                        case NovaView.ViewMode.NormalView:
                        // Any mode not listed, including NormalView, checks the arrow button.
                        default:
                            CheckButton(buttonArrow);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the context's lifetime onto the tag: Forever gives Infinite, OneShot gives One, and
        /// any other value gives None.
        /// </summary>
        private void RefreshToolButtonTag(ToolButton item)
        {
            switch (context.ViewModeLifetime)
            {
                case NovaView.ViewModeLifetime.Forever:
                    item.ButtonTag = ToolButtonTag.Infinite;
                    break;
                case NovaView.ViewModeLifetime.OneShot:
                    item.ButtonTag = ToolButtonTag.One;
                    break;
                default:
                    item.ButtonTag = ToolButtonTag.None;
                    break;
            }
        }

        /// <summary>
        /// Makes the given button the only checked one in the panel and clears the tag of every
        /// other button. If the button is not in the panel, all of them end up unchecked.
        /// </summary>
        private void CheckButton(ToolButton button)
        {
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if ((control is ToolButton))
                {
                    ToolButton item = control as ToolButton;
                    // The selected button keeps its tag here; UpdateUI sets it afterwards through
                    // RefreshToolButtonTag for the modes that need it.
                    if (item != button)
                    {
                        item.ButtonTag = ToolButtonTag.None;
                    }
                    item.Checked = (item == button);
                }
            }
        }

        /// <summary>
        /// Steps the sender's tag through a cycle: None becomes One, One becomes Infinite, and
        /// Infinite goes back to None. An unrecognised value counts as None. The sender must be a
        /// ToolButton, or the cast throws.
        /// </summary>
        private void Roll(object sender)
        {
            ToolButton item = (ToolButton)sender;
            switch (item.ButtonTag)
            {
                default:
                case ToolButtonTag.None:
                    item.ButtonTag = ToolButtonTag.One;
                    return;
                case ToolButtonTag.One:
                    item.ButtonTag = ToolButtonTag.Infinite;
                    return;
                case ToolButtonTag.Infinite:
                    item.ButtonTag = ToolButtonTag.None;
                    return;
            }
        }

        #endregion

        /// <summary>
        /// Offers each key to the application shortcut handler while a context is set, so shortcuts
        /// still work while this window has focus; keys that are not handled go to the base form.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (Context != null)
            {
                if (AppShortcut.HandleKey(Context, keyData))
                {
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Sets only the view mode and leaves the lifetime as it is.
        /// </summary>
        private void buttonArrow_Click(object sender, EventArgs e)
        {
            if (context != null)
            {
                context.ViewMode = NovaView.ViewMode.NormalView;
            }
        }

        private void buttonHand_Click(object sender, EventArgs e)
        {
            if (context != null)
            {
                context.ViewMode = NovaView.ViewMode.ScrollView;
            }
        }

        /// <summary>
        /// The tag shows the current lifetime only while this button's mode is active, because
        /// CheckButton clears it otherwise. Example: on a first press the tag is None, so the
        /// lifetime becomes OneShot; once UpdateUI reports it back, the tag reads One. A second
        /// press then chooses Forever (tag Infinite), and a third goes back to OneShot.
        /// </summary>
        private void buttonAddBranch_Click(object sender, EventArgs e)
        {
            if (context != null)
            {
                switch (buttonAddBranch.ButtonTag)
                {
                    case ToolButtonTag.None:
                        context.ViewMode = NovaView.ViewMode.AddChildView;
                        // Mode is assigned before lifetime, so any handler of the mode change
                        // still sees the previous lifetime.
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.Infinite:
                        context.ViewMode = NovaView.ViewMode.AddChildView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.One:
                        context.ViewMode = NovaView.ViewMode.AddChildView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.Forever;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same tag-to-lifetime rule as buttonAddBranch_Click, for the sibling mode.
        /// </summary>
        private void buttonAddSibling_Click(object sender, EventArgs e)
        {
            if (context != null)
            {
                switch (buttonAddSibling.ButtonTag)
                {
                    case ToolButtonTag.None:
                        context.ViewMode = NovaView.ViewMode.AddSiblingView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.Infinite:
                        context.ViewMode = NovaView.ViewMode.AddSiblingView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.One:
                        context.ViewMode = NovaView.ViewMode.AddSiblingView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.Forever;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same tag-to-lifetime rule as buttonAddBranch_Click, for adding a branch at a
        /// point.
        /// </summary>
        private void buttonAddBranchAtPointFire_Click(object sender, EventArgs e)
        {
            if (context != null)
            {
                switch (buttonAddBranchAtPoint.ButtonTag)
                {
                    case ToolButtonTag.None:
                        context.ViewMode = NovaView.ViewMode.AddBranchAtPointView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.Infinite:
                        context.ViewMode = NovaView.ViewMode.AddBranchAtPointView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.One:
                        context.ViewMode = NovaView.ViewMode.AddBranchAtPointView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.Forever;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same tag-to-lifetime rule as buttonAddBranch_Click, for the link mode.
        /// </summary>
        private void buttonLinkLine_Click(object sender, EventArgs e)
        {
            if (context != null)
            {
                switch (buttonLinkLine.ButtonTag)
                {
                    case ToolButtonTag.None:
                        context.ViewMode = NovaView.ViewMode.LinkView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.Infinite:
                        context.ViewMode = NovaView.ViewMode.LinkView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.OneShot;
                        break;
                    case ToolButtonTag.One:
                        context.ViewMode = NovaView.ViewMode.LinkView;
                        context.ViewModeLifetime = NovaView.ViewModeLifetime.Forever;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
