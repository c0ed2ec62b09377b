/*
 * A dockable helper window that shows and edits the text attached to the one branch selected in
 * the current map, either as free-form notes or as screenplay text. Bridge notifications for
 * selection changes, redraws, layout changes and print-flag changes drive UpdateUI, which loads
 * the selected branch's text into a shared SWViewEx. Edits flow back through
 * _textView_TextChanged. In screenplay mode the whole document is stored on the branch as an XML
 * string. In notes mode it is stored as an attached text keyed by Category. The _isUpdating flag
 * is raised while the window loads or rebinds content, so that changes it makes itself are not
 * written back to the branch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.ScreenWriter;
using MineTro.GUI.Text;
using MineTro.Utils;
using ZendeRel.Text;

namespace SyvoRa.Windows
{
    public partial class NMTextWindow : HelperWindowRibbonForm
    {
        #region Fields

        /// <summary>
        /// The branch whose text is on screen. It is the single selected branch of the current map
        /// and is set to null by UpdateUI when zero or several branches are selected.
        /// </summary>
        private NMMapBranch _currentBranch;
        /// <summary>
        /// True while UpdateUI or the TextType setter is changing the view. The TextChanged and
        /// PrintEnabledChanged handlers check it and skip writing to the branch.
        /// </summary>
        private bool _isUpdating;

        /// <summary>
        /// Selects which ribbon panel drives the view and how the branch text is read and stored.
        /// </summary>
        private TextType _textType;
        /// <summary>
        /// Created here, but only placed on the form by the constructor, which docks it over the
        /// hidden placeholder panel.
        /// </summary>
        private SWViewEx _textView = new SWViewEx();
        /// <summary>
        /// Key that picks one attached text out of the branch's attached text array in notes mode.
        /// Matching is by string equality, so the default "" matches an attached text whose
        /// category is empty.
        /// </summary>
        private string _category = "";
        /// <summary>
        /// Starts true so that the first assignment of false in UpdateUI passes the change check
        /// and really disables the controls.
        /// </summary>
        private bool _enableEditing = true;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NMTextWindow"/> class.
        /// </summary>
        public NMTextWindow()
        {
            // Must run first, because OnTextTypeChanged below uses the ribbon panels and buttons
            // that it creates.
            InitializeComponent();
            _textType = TextType.Notes;
            // Binds the notes ribbon to the view and checks the notes button. It does this
            // directly, because the field was set above instead of through the TextType property.
            OnTextTypeChanged();
            // The view takes the designer placeholder's bounds and is then docked to fill. The
            // placeholder itself is hidden in the designer and only reserves the layout space.
            _textView.Bounds = this.panelTextViewPlaceHolder.Bounds;
            _textView.ScreenWritingMode = false;
            this.Controls.Add(_textView);
            _textView.BringToFront();
            _textView.Dock = DockStyle.Fill;
            _textView.TextChanged += new EventHandler(_textView_TextChanged);
            // Lets the user's print toggle on the screenplay ribbon reach the current branch.
            this.swRibbonPanel1.PrintEnabledChanged += new EventHandler<GenericEventArgs<bool>>(swRibbonPanel1_PrintEnabledChanged);
            this.HookUpGNUStepEvents();
            // Observers are removed on Disposed, so the bridge stops calling this window's
            // handlers after it is gone.
            Disposed += new EventHandler(NMTextWindow_Disposed);
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Hooks the up GNU step events.
        /// </summary>
        private void HookUpGNUStepEvents()
        {
            // Each handler is registered in the bridge's observer table under a notification name.
            // UnhookGNUStepEvents must remove exactly the same name and handler pairs.
            ObjectiveCBridge.Observers["SelectedGraphicsChangedNotification"] += SelectionChanged;
            ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] += NGraphicNeedsRedrawNotification;
            ObjectiveCBridge.Observers["ScreenwriterLayoutChangedNotification"] +=
                ScreenwriterLayoutChangedNotification;
            ObjectiveCBridge.Observers["PrintSWTextChangedNotification"] += ScreenwriterPrintTextChanged;
        }

        /// <summary>
        /// Copies the ribbon's print flag to the branch. This is skipped while loading, when
        /// UpdateUI itself sets PrintEnabled from the branch.
        /// </summary>
        void swRibbonPanel1_PrintEnabledChanged(object sender, GenericEventArgs<bool> e)
        {
            if (!_isUpdating && _currentBranch != null)
                _currentBranch.SetPrintScreenWriterText(e.Value);
        }

        /// <summary>
        /// The print flag is refreshed only when the notification's object is the very branch shown
        /// here, compared by reference.
        /// </summary>
        private void ScreenwriterPrintTextChanged(NSNotification n)
        {
            if (n == null || n.Object() == null)
                return;
            if (n.Object() != _currentBranch)
                return;
            this.swRibbonPanel1.PrintEnabled = _currentBranch.PrintScreenWriterText();
        }

        /// <summary>
        /// The layout may have changed, so the view is repainted without reloading its document.
        /// </summary>
        private void ScreenwriterLayoutChangedNotification(NSNotification n)
        {
            _textView.Invalidate();
        }

        /// <summary>
        /// Only redraws of a text area belonging to the current branch matter. The caption mirrors
        /// that branch's title text, so it is rebuilt.
        /// </summary>
        private void NGraphicNeedsRedrawNotification(NSNotification n)
        {
            if (n == null || _currentBranch == null)
                return;
            NMTextArea area = n.Object() as NMTextArea;
            if (area == null)
                return;
            NMMapBranch parentBranch = area.Branch();
            if (parentBranch == null)
                return;

            if (parentBranch == _currentBranch)
                RefreshCaptionText();
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.HandleCreated"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Loads the current selection once the window has a handle.
            base.OnHandleCreated(e);
            this.UpdateUI();
        }

        /// <summary>
        /// Writes user edits back to the current branch in the format of the active mode. Nothing
        /// is written when there is no branch or when the window is loading.
        /// </summary>
        void _textView_TextChanged(object sender, EventArgs e)
        {
            if (!_isUpdating)
            {
                string text = _textView.Text;
                if (_currentBranch != null)
                {
                    switch (this.TextType)
                    {
                    case TextType.ScreenWriter:
                        NSString nstext = null;
                        // An empty screenplay is stored as null rather than as the XML of an empty
                        // document, which clears the branch's screenplay text.
                        if (_textView.Document.Text.Length > 0)
                            nstext = new NSString(SWUtility.ToXmlString(_textView.Document));
                        _currentBranch.SetScreenWriterText(nstext);
                        break;
                    case TextType.Notes:
                        // May add, update or remove the attached text for the current category.
                        // See UpdateDocumentForCategory.
                        UpdateDocumentForCategory(Category);
                        break;
                    default:
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the disposed event of the NMTextWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void NMTextWindow_Disposed(object sender, EventArgs e)
        {
            // Balances HookUpGNUStepEvents from the constructor.
            this.UnhookGNUStepEvents();
        }

        /// <summary>
        /// Unhooks the GNU step events.
        /// </summary>
        private void UnhookGNUStepEvents()
        {
            // Removes the same four name and handler pairs that HookUpGNUStepEvents added.
            ObjectiveCBridge.Observers["SelectedGraphicsChangedNotification"] -= SelectionChanged;
            ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] -= NGraphicNeedsRedrawNotification;
            ObjectiveCBridge.Observers["ScreenwriterLayoutChangedNotification"] -=
                ScreenwriterLayoutChangedNotification;
            ObjectiveCBridge.Observers["PrintSWTextChangedNotification"] -= ScreenwriterPrintTextChanged;

        }

        /// <summary>
        /// Selections the changed.
        /// </summary>
        /// <param name="n">The <see cref="NSNotification"/> instance containing the event data.</param>
        private void SelectionChanged(NSNotification n)
        {
            // Reacts only to selection changes in the map that is current for this window's
            // context. Notifications from other maps are ignored.
            id obj = n.Object();
            if (this.Context == null || obj == null)
                return;

            if (obj != this.Context.GetCurrentMap())
                return;
            NSArray sel = this.Context.GetCurrentMap().SelectedBranches();

            NMMapBranch selectedBranch = null;
            // The branch that would be shown is the only selected branch, or null for zero or
            // several. If it equals the one already shown, the view is not reloaded. For example,
            // when two branches become selected while none was shown, null equals null and nothing
            // happens.
            if ((sel != null) && (sel.Count() == 1))
                selectedBranch = (NMMapBranch)sel.ObjectAtIndex(0);
            if (selectedBranch == _currentBranch)
                return;
            UpdateUI();
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        private void UpdateUI()
        {
            // Set for the whole reload, and cleared in finally even if loading throws. Replacing
            // the document or the print flag here must not be treated as a user edit.
            this._isUpdating = true;
            try
            {
                // Without a context or current map, editing is disabled and the view is emptied.
                if ((this.Context == null) || (this.Context.GetCurrentMap() == null))
                {
                    this.EnableEditing = false;
                    _textView.Document = null;
                }
                else
                {
                    NSArray sel = this.Context.GetCurrentMap().SelectedBranches();
                    // Editing is possible only with exactly one selected branch. Any other count
                    // clears the branch and the view.
                    if ((sel == null) || (sel.Count() == 0) || sel.Count() > 1)
                    {
                        this.EnableEditing = false;
                        _currentBranch = null;
                        _textView.Document = null;
                    }
                    else
                    {
                        this.EnableEditing = true;
                        NMMapBranch branch = sel.ObjectAtIndex(0) as NMMapBranch;
                        this._currentBranch = branch;
                        string text = "";
                        switch (this.TextType)
                        {
                        case TextType.ScreenWriter:
                            // A branch without screenplay text loads from an empty string.
                            if (branch.ScreenWriterText() != null)
                            {
                                text = branch.ScreenWriterText().ToString();
                            }
                            else
                            {
                                text = "";
                            }

                            _textView.Document = SWUtility.FromXmlString(text);
                            // The ribbon's print toggle starts from the branch's stored flag.
                            // _isUpdating keeps the change handler from writing it straight back.
                            swRibbonPanel1.PrintEnabled = _currentBranch.PrintScreenWriterText();
                            // Supplies autocompletion lists for scenes and characters, taken from
                            // the map's document and filtered with an empty string.
                            _textView.SetCompletionEnumerable(branch.Map().Document()
                                                              .FilteredScenesUsingString(new NSString("")),
                                                              branch.Map().Document()
                                                              .FilteredCharactersUsingString(
                                                                  new NSString("")));
                            // The general text context menu is turned off in screenplay mode and
                            // turned back on for notes below.
                            _textView.ShowTextContextMenu = false;


                            break;
                        case TextType.Notes:
                            // Notes come from the attached text whose category equals Category;
                            // with no match the view gets an empty document to type into.
                            _textView.Document = GetTextDocumentForCategory(Category) ?? new Document();
                            _textView.ShowTextContextMenu = true;
                            // Notes are shown in the font set in the branch notes preference.
                            _textView.FontFamily = NMPreferences.cls_BranchNotesFont().FontName().ToString();
                            break;
                        default:
                            break;
                        }
                    }
                }
                // Runs on every path so that the caption always matches the branch, or is blank
                // without one.
                RefreshCaptionText();
            }
            finally
            {
                this._isUpdating = false;
            }
        }

        /// <summary>
        /// Gets the branch.
        /// </summary>
        /// <value>The branch.</value>
        public NMMapBranch CurrentBranch
        {
            // The branch shown by the window. It is null when the selection is not exactly one
            // branch.
            get { return this._currentBranch; }
        }

        /// <summary>
        /// Gets the index of the attached text.
        /// </summary>
        /// <returns></returns>
        public int GetAttachedTextIndex()
        {
            // Linear search for the first attached text whose category equals Category. It returns
            // its position, or -1 when there is no branch, no attached texts or no match.
            if ((this._currentBranch != null) && (this._currentBranch.CountOfAttachedTextArray() > 0U))
            {
                NSArray ata = this._currentBranch.AttachedTextArray();
                UInt32 atacount = ata.Count();
                for (UInt32 ai = 0U; ai < atacount; ai++)
                {
                    NMAttachedText at1 = (NMAttachedText)ata.ObjectAtIndex(ai);
                    if ((at1 != null) && ((string)at1.Category() == this.Category))
                        return (int)ai;
                }
            }
            return -1;
        }

        /// <summary>
        /// Sets the index of the attached text.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SetAttachedTextIndex(int index)
        {
            // Selects an attached text by position by taking over its category. Positions outside
            // 0 to count-1 are ignored, so with two attached texts an index of 2 does nothing.
            if (this._currentBranch == null)
                return;
            if (index < 0 || index >= this._currentBranch.CountOfAttachedTextArray())
                return;
            NMAttachedText at1 = (NMAttachedText)this._currentBranch.AttachedTextArray().ObjectAtIndex((UInt32)index);
            NSString category = at1.Category();
            // Going through the Category property reloads the view in notes mode and raises
            // CategoryChanged.
            this.Category = (string)category;
        }

        /// <summary>
        /// Gets the attached text.
        /// </summary>
        /// <returns></returns>
        public NMAttachedText GetAttachedText()
        {
            // Same search as GetAttachedTextIndex, but it returns the attached text itself, or
            // null.
            if ((this._currentBranch != null) && (this._currentBranch.CountOfAttachedTextArray() > 0U))
            {
                NSArray ata = this._currentBranch.AttachedTextArray();
                uint atacount = ata.Count();
                for (uint ai = 0; ai < atacount; ai++)
                {
                    NMAttachedText at1 = (NMAttachedText)ata.ObjectAtIndex(ai);
                    if ((at1 != null) && ((string)at1.Category() == this.Category))
                        return at1;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the text view.
        /// </summary>
        /// <value>The text view.</value>
        public TextView TextView
        {
            // Exposes the one view that both ribbon panels take turns driving.
            get { return _textView; }
        }

        /// <summary>
        /// Sets the current branch.
        /// </summary>
        /// <param name="abranch">The branch.</param>
        public void SetCurrentBranch(NMMapBranch abranch)
        {
            // Selects the given branch in the current map after clearing any other selection. A
            // null branch, the branch already shown, or a missing map leaves everything unchanged.
            if (abranch == _currentBranch || abranch == null)
                return;
            NMMap map = this.Context.GetCurrentMap();
            if (map == null)
                return;
            map.PublicClearSelectedGraphics();
            abranch.MainGraphic().TryToSelect();
            _currentBranch = abranch;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable editing].
        /// </summary>
        /// <value><c>true</c> if [enable editing]; otherwise, <c>false</c>.</value>
        public bool EnableEditing
        {
            // Acts only on a real change. It then enables or disables both ribbon containers, the
            // view, and every quick toolbar item except the window's system caption items.
            get { return _enableEditing; }
            set
            {
                if (_enableEditing != value)
                {
                    _enableEditing = value;
                    this.panelExTextRibbonContainer.Enabled = value;
                    this.panelExScreenwriterRibbonContainer.Enabled = value;
                    this._textView.Enabled = value;
                    foreach (DevComponents.DotNetBar.BaseItem item in this.ribbonControlTop.QuickToolbarItems)
                    {
                        // Caption items are skipped, so they stay usable while editing is
                        // disabled.
                        if (item != null && item.GetType() != typeof(DevComponents.DotNetBar.SystemCaptionItem))
                            item.Enabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the button item.
        /// </summary>
        /// <param name="item">The item.</param>
        private void CheckButtonItem(ZendeRel.DotNetBar.NMPopupButtonItem item)
        {
            // Radio-style checking. Among quick toolbar items whose type is exactly
            // NMPopupButtonItem, only the given item ends up checked.
            foreach (DevComponents.DotNetBar.BaseItem bi in this.ribbonControlTop.QuickToolbarItems)
            {
                if (bi != null && bi.GetType() == typeof(ZendeRel.DotNetBar.NMPopupButtonItem))
                {
                    ZendeRel.DotNetBar.NMPopupButtonItem nmpbi = (ZendeRel.DotNetBar.NMPopupButtonItem)bi;
                    nmpbi.Checked = item == nmpbi;
                }
            }
        }

        /// <summary>
        /// Gets the text document for category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        public Document GetTextDocumentForCategory(string category)
        {
            // Returns the first attached text whose category equals the argument, converted to a
            // Document. It returns null when there is no branch or no match. UpdateUI then falls
            // back to a new empty Document.
            if ((this._currentBranch != null) && (this._currentBranch.CountOfAttachedTextArray() > 0U))
            {
                foreach (NMAttachedText at in this._currentBranch.AttachedTextArray())
                {
                    if ((at != null) && ((string)at.Category() == category))
                    {
                        Document doc = NSStringDocument.GetDocument(at.Text());
                        return doc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the document for category.
        /// </summary>
        /// <param name="category">The category.</param>
        public void UpdateDocumentForCategory(string category)
        {
            // Syncs the view's contents into the attached text array. A matching entry is updated,
            // or removed when the view is empty. With no match, a new entry is appended only if
            // there is text.
            if (this._currentBranch != null)
            {
                NSAttributedString attr = NSStringDocument.GetAttributedString(_textView.Document);
                // Null or zero-length content counts as empty. For example, deleting all of a
                // note's text removes its attached text instead of keeping an empty one.
                bool empty = (attr == null) || (attr.Length() == 0);
                for (uint i = 0; i < _currentBranch.CountOfAttachedTextArray(); i++)
                {
                    NMAttachedText at = (NMAttachedText)_currentBranch.AttachedTextArray().ObjectAtIndex(i);
                    if ((at != null) && ((string)at.Category() == category))
                    {
                        if (empty)
                        {
                            _currentBranch.RemoveObjectFromAttachedTextArrayAtIndex(i);
                            // Adding or removing an attached text changes what the branch shows,
                            // so its size is recomputed. A plain text update skips this.
                            NMHelper.UpdateBranchSize((NMMapBranch)_currentBranch);
                        }
                        else
                        {
                            at.PublicSetText(attr);
                        }
                        // Only the first entry with a matching category is touched.
                        return;
                    }
                }
                if (!empty)
                {
                    NMAttachedText at = new NMAttachedText();
                    // The new entry is keyed by the Category property rather than the category
                    // argument. The call in _textView_TextChanged passes Category, so the two
                    // agree there.
                    at.InitWithCategoryAndUndoManager(
                        (NSString)Category,
                        _currentBranch.UndoManager());
                    at.SetText(attr);
                    // Appends at the end, using the current count as the insert position.
                    _currentBranch.InsertObjectInAttachedTextArrayAtIndex(at, _currentBranch.CountOfAttachedTextArray());
                    NMHelper.UpdateBranchSize((NMMapBranch)_currentBranch);
                }
            }
        }

        /// <summary>
        /// Refreshes the caption text.
        /// </summary>
        private void RefreshCaptionText()
        {
            // Without a branch, the caption is blank.
            if (_currentBranch == null)
            {
                Text = "";
                return;
            }
            NSAttributedString title = this._currentBranch != null ? this._currentBranch.EnclosedTextArea().Text() : null;
            // The caption is the branch's title text, flattened by StringManipulator.
            string text = (title != null) ? title.String().ToString() : "";
            text = StringManipulator.FlattenString(text, true);
            // Long titles are cut to 80 characters plus "...". A 100-character title becomes its
            // first 80 characters followed by "...", 83 characters in all.
            if (text.Length > 80)
                text = string.Format("{0}...", text.Substring(0, 80));
            Text = text;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.VisibleChanged"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Reloads whenever visibility changes, so a window shown again picks up the selection
            // it missed.
            this.UpdateUI();
        }


        /// <summary>
        /// Handles the Click event of the buttonTextCat1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonTextCat1_Click(object sender, EventArgs e)
        {
            // Switches to notes through the property, which rebinds the ribbons and reloads.
            this.TextType = TextType.Notes;
        }

        /// <summary>
        /// Handles the Click event of the buttonSW control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSW_Click(object sender, EventArgs e)
        {
            // Switches to screenplay mode through the property, which rebinds the ribbons and
            // reloads.
            this.TextType = TextType.ScreenWriter;
        }
        #endregion //Methods

        #region Properties

        /// <summary>
        /// Gets or sets the type of the text.
        /// </summary>
        /// <value>The type of the text.</value>
        public TextType TextType
        {
            // Setting this always rebinds and reloads, even for the current value.
            get { return _textType; }
            set
            {
                // The mode switch rebinds the ribbon panels before UpdateUI loads the text in the
                // new format; both run even when the value is unchanged. The view reformats the
                // old text for the new mode, which must not be written back as the new mode's.
                _isUpdating = true;
                try
                {
                    _textType = value; OnTextTypeChanged();
                }
                finally
                {
                    _isUpdating = false;
                }
                UpdateUI();
            }
        }


        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public string Category
        {
            // Setting a different value reloads the view only in notes mode, since screenplay text
            // does not depend on the category. CategoryChanged is raised after that reload.
            get { return _category; }
            set
            {
                if (_category != value)
                {
                    _category = value;
                    if (this.TextType == TextType.Notes)
                        this.UpdateUI();
                    OnCategoryChanged();
                }
            }
        }

        /// <summary>
        /// Occurs when [category changed].
        /// </summary>
        public event EventHandler CategoryChanged;

        /// <summary>
        /// Called when [category changed].
        /// </summary>
        protected virtual void OnCategoryChanged()
        {
            // Raised by the Category setter only when the value actually changes.
            if (CategoryChanged != null)
                CategoryChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when [text type changed].
        /// </summary>
        protected virtual void OnTextTypeChanged()
        {
            // Exactly one ribbon panel is bound to the view at a time, and the other is detached.
            // Both containers fill panelTop, so bringing one to front decides which ribbon is
            // visible.
            switch (TextType)
            {
                case Windows.TextType.ScreenWriter:
                    this.textRibbonPanel1.TextView = null;
                    this.swRibbonPanel1.TextView = _textView;
                    _textView.ScreenWritingMode = true;
                    this.panelExScreenwriterRibbonContainer.BringToFront();
                    CheckButtonItem(buttonItemScreenWriting);
                    break;
                case Windows.TextType.Notes:
                // Any value other than ScreenWriter is handled as notes.
                default:
                    this.textRibbonPanel1.TextView = _textView;
                    this.swRibbonPanel1.TextView = null;
                    _textView.ScreenWritingMode = false;
                    this.panelExTextRibbonContainer.BringToFront();
                    CheckButtonItem(buttonItemNotes);
                    break;
            }
            // TextTypeChanged is raised on every call, including the one from the constructor.
            if (TextTypeChanged != null)
                TextTypeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when [text type changed].
        /// </summary>
        public event EventHandler TextTypeChanged;

        /// <summary>
        /// Handles the Click event of the buttonItemType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonItemType_Click(object sender, EventArgs e)
        {
            // Both quick toolbar buttons are wired to this handler. Either one flips between the
            // two modes rather than selecting its own mode.
            if (TextType == TextType.Notes)
                this.TextType = TextType.ScreenWriter;
            else
                this.TextType = TextType.Notes;
            this.UpdateUI();
        }
        #endregion //Properties
    }

    #region UI

    partial class NMTextWindow
    {
        /// <summary>
        /// Designer container for components. Dispose releases it when disposing is true.
        /// </summary>
        private IContainer components = null;
        #region Win Form Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// 	<c>true</c> if the method was called by Dispose method; <c>false</c>
        /// if loaded by other means (deserialization for example).
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from
            // finalization.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        /// <summary>
        /// Hidden at design time. It only gives the view its initial bounds before the view is
        /// docked.
        /// </summary>
        private System.Windows.Forms.Panel panelTextViewPlaceHolder;
        private DevComponents.DotNetBar.PanelEx panelExScreenwriterRibbonContainer;
        /// <summary>
        /// Screenplay ribbon. It is bound to the view only in screenplay mode, and its print toggle
        /// is mirrored to the branch.
        /// </summary>
        private MineTro.GUI.SWRibbonPanel swRibbonPanel1;
        private DevComponents.DotNetBar.PanelEx panelExTextRibbonContainer;
        /// <summary>
        /// Notes formatting ribbon. It is bound to the view only in notes mode.
        /// </summary>
        private NRichEdit.TextRibbonPanel textRibbonPanel1;
        private System.Windows.Forms.Panel panelTop;
        private DevComponents.DotNetBar.RibbonControl ribbonControlTop;
        /// <summary>
        /// The two quick toolbar mode buttons. CheckButtonItem keeps exactly one of them checked.
        /// </summary>
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemScreenWriting;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemNotes;
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.panelTextViewPlaceHolder = new System.Windows.Forms.Panel();
            this.panelExTextRibbonContainer = new DevComponents.DotNetBar.PanelEx();
            this.textRibbonPanel1 = new NRichEdit.TextRibbonPanel();
            this.panelExScreenwriterRibbonContainer = new DevComponents.DotNetBar.PanelEx();
            this.swRibbonPanel1 = new MineTro.GUI.SWRibbonPanel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.ribbonControlTop = new DevComponents.DotNetBar.RibbonControl();
            this.buttonItemScreenWriting = new ZendeRel.DotNetBar.NMPopupButtonItem();
            this.buttonItemNotes = new ZendeRel.DotNetBar.NMPopupButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panelExTextRibbonContainer.SuspendLayout();
            this.panelExScreenwriterRibbonContainer.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // bar1
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1});
            this.bar1.Location = new System.Drawing.Point(4, 387);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(502, 17);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // labelItem1
            this.labelItem1.BorderType = DevComponents.DotNetBar.eBorderType.NoBorder;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Stretch = true;
            // panelTextViewPlaceHolder
            this.panelTextViewPlaceHolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panelTextViewPlaceHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTextViewPlaceHolder.Location = new System.Drawing.Point(4, 106);
            this.panelTextViewPlaceHolder.Name = "panelTextViewPlaceHolder";
            this.panelTextViewPlaceHolder.Size = new System.Drawing.Size(502, 281);
            this.panelTextViewPlaceHolder.TabIndex = 2;
            this.panelTextViewPlaceHolder.Visible = false;
            // panelExTextRibbonContainer
            this.panelExTextRibbonContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExTextRibbonContainer.Controls.Add(this.textRibbonPanel1);
            this.panelExTextRibbonContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExTextRibbonContainer.Location = new System.Drawing.Point(0, 0);
            this.panelExTextRibbonContainer.Name = "panelExTextRibbonContainer";
            this.panelExTextRibbonContainer.Size = new System.Drawing.Size(502, 72);
            this.panelExTextRibbonContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExTextRibbonContainer.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelExTextRibbonContainer.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelExTextRibbonContainer.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelExTextRibbonContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExTextRibbonContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExTextRibbonContainer.Style.GradientAngle = 90;
            this.panelExTextRibbonContainer.TabIndex = 0;
            this.panelExTextRibbonContainer.Text = "panelEx1";
            // textRibbonPanel1
            this.textRibbonPanel1.BaseLine = 0F;
            this.textRibbonPanel1.Bold = false;
            this.textRibbonPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.textRibbonPanel1.CurrentStrikeout = ((byte)(0));
            this.textRibbonPanel1.CurrentTextColor = System.Drawing.Color.Red;
            this.textRibbonPanel1.CurrentUnderline = ((byte)(0));
            this.textRibbonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textRibbonPanel1.EmSize = 12F;
            this.textRibbonPanel1.Enabled = false;
            this.textRibbonPanel1.FontFamily = "Microsoft Sans Serif";
            this.textRibbonPanel1.Italic = false;
            this.textRibbonPanel1.Kerning = 0F;
            this.textRibbonPanel1.Location = new System.Drawing.Point(0, 0);
            this.textRibbonPanel1.Name = "textRibbonPanel1";
            this.textRibbonPanel1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.textRibbonPanel1.Size = new System.Drawing.Size(502, 72);
            this.textRibbonPanel1.TabIndex = 3;
            this.textRibbonPanel1.TextAlignment = ZendeRel.Text.TextAlignment.Left;
            this.textRibbonPanel1.TextView = null;
            // panelExScreenwriterRibbonContainer
            this.panelExScreenwriterRibbonContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExScreenwriterRibbonContainer.Controls.Add(this.swRibbonPanel1);
            this.panelExScreenwriterRibbonContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExScreenwriterRibbonContainer.Location = new System.Drawing.Point(0, 0);
            this.panelExScreenwriterRibbonContainer.Name = "panelExScreenwriterRibbonContainer";
            this.panelExScreenwriterRibbonContainer.Size = new System.Drawing.Size(502, 72);
            this.panelExScreenwriterRibbonContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExScreenwriterRibbonContainer.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelExScreenwriterRibbonContainer.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelExScreenwriterRibbonContainer.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelExScreenwriterRibbonContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExScreenwriterRibbonContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExScreenwriterRibbonContainer.Style.GradientAngle = 90;
            this.panelExScreenwriterRibbonContainer.TabIndex = 1;
            this.panelExScreenwriterRibbonContainer.Text = "panelEx1";
            // swRibbonPanel1
            this.swRibbonPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.swRibbonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.swRibbonPanel1.Location = new System.Drawing.Point(0, 0);
            this.swRibbonPanel1.Name = "swRibbonPanel1";
            this.swRibbonPanel1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.swRibbonPanel1.PrintEnabled = false;
            this.swRibbonPanel1.Size = new System.Drawing.Size(502, 72);
            this.swRibbonPanel1.TabIndex = 4;
            this.swRibbonPanel1.TextView = null;
            // panelTop
            this.panelTop.Controls.Add(this.panelExScreenwriterRibbonContainer);
            this.panelTop.Controls.Add(this.panelExTextRibbonContainer);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(4, 34);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(502, 72);
            this.panelTop.TabIndex = 2;
            // ribbonControlTop
            this.ribbonControlTop.CanCustomize = false;
            this.ribbonControlTop.CaptionVisible = true;
            this.ribbonControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControlTop.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.ribbonControlTop.Location = new System.Drawing.Point(4, 1);
            this.ribbonControlTop.Name = "ribbonControlTop";
            this.ribbonControlTop.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ribbonControlTop.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemScreenWriting,
            this.buttonItemNotes});
            this.ribbonControlTop.Size = new System.Drawing.Size(502, 33);
            this.ribbonControlTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonControlTop.TabGroupHeight = 14;
            this.ribbonControlTop.TabIndex = 0;
            // buttonItemScreenWriting
            this.buttonItemScreenWriting.Image = global::SyvoRa.UIImages.BlueScript;
            this.buttonItemScreenWriting.Name = "buttonItemScreenWriting";
            this.buttonItemScreenWriting.Text = "buttonItem1";
            this.buttonItemScreenWriting.Click += new System.EventHandler(this.buttonItemType_Click);
            // buttonItemNotes
            this.buttonItemNotes.Checked = true;
            this.buttonItemNotes.Image = global::SyvoRa.UIImages.BlueText;
            this.buttonItemNotes.Name = "buttonItemNotes";
            this.buttonItemNotes.Text = "buttonItem1";
            this.buttonItemNotes.Click += new System.EventHandler(this.buttonItemType_Click);
            // NMTextWindow
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 406);
            this.Controls.Add(this.panelTextViewPlaceHolder);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.ribbonControlTop);
            this.MinimumSize = new System.Drawing.Size(510, 160);
            this.Name = "NMTextWindow";
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panelExTextRibbonContainer.ResumeLayout(false);
            this.panelExScreenwriterRibbonContainer.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
