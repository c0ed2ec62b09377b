/*
 * Runs one ribbon window that holds one maps document and shows each of its maps as a tab, each
 * tab being a NovaView inside a document-docked bar. The Document setter throws away all tabs and
 * rebuilds them through AddMapTab, and the CurrentView setter then writes the selected map's index
 * back into the document. NUpdateMapTabsNotification runs the other way: when the document's maps
 * change, it adds and removes tabs to match and re-selects the current map's tab. Three flags
 * (settingCurrentMapNumber, creatingTab, _persistingMapOrder) stop these two directions from
 * feeding each other. The rest handles file commands, the status-bar zoom and scale, the text
 * ribbon, view modes shared by all tabs, context menus, full screen and languages.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.ComponentModel;
using MineTro;
using MineTro.Datas;
using MineTro.GUI;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using ZendeRel.Controls;
using System.Collections.Generic;
using MineTro.Resources;
using MineTro.Licensing;
using MineTro.Utils;
using GNUstep.Foundation;
using NRichEdit;
using ZendeRel.Text;
using SyvoRa.Windows;
using SyvoRa.Panels;
using MineTro.GUI.Printing;
using ZendeRel;
using MineTro.GUI.Dialogs;
using MineTro.GUI.ImportExports;
using MineTro.Utils.IO;
using MineTro.Datas.XmlPasteboard;
using SyvoRa.Preference;
using ZendeRel.Utils;
using SyvoRa.Licensing;
using System.Net.NetworkInformation;
using ZendeRel.Tree;
using MineTro.GUI.WindowSettings;
using MineTro.GUI.Tutor;
using ZendeRel.Text.Dialogs;
using MineTro.GUI.ContextMenus;

namespace SyvoRa
{
	public partial class DocumentForm : Office2007RibbonForm, IUIContext
    {
        #region        Fields       ========================
        /// <summary>
        /// Backing field for Document. Assign it only through the property, because the setter
        /// rebuilds the tabs, clears the undo history and raises DocumentChanged.
        /// </summary>
        private MineTro.Datas.NMMapsDoc document;
        /// <summary>
        /// Static, so it is shared by every DocumentForm. It holds the form that was activated last
        /// and is reset to null when that form is disposed.
        /// </summary>
        private static DocumentForm _activeForm = null;
        /// <summary>
        /// Static, filled lazily by the Preferences getter with the shared dialog.
        /// buttonAppMenu_ExpandChange reads the field directly, so the Preferences item stays
        /// unchecked until the getter has run once.
        /// </summary>
        private static PreferenceDialog preferences;
        #endregion     Fields       ========================


        #region        Events       ========================
        /// <summary>
        /// Static event, raised with a null sender. Its argument carries the new active form, which
        /// is null when the active form is disposed.
        /// </summary>
        public static event EventHandler<GenericEventArgs<DocumentForm>> ActiveDocumentFormChanged;
        #endregion     Events       ========================


        #region        Properties   ========================
        /// <summary>
        /// OnActivated sets this property and DocumentForm_Disposed clears it. Panels that work on
        /// "the current document" read it from here.
        /// </summary>
        public static DocumentForm ActiveDocumentForm
        {
            get { return _activeForm; }
            set
            {
                // Activating the same form again raises no event, because the comparison stops the
                // call before the field and the event are touched.
                if (Object.Equals(_activeForm, value)) return;
                _activeForm = value;
                OnActiveDocumentFormChanged(new GenericEventArgs<DocumentForm>(value));
            }
        }

        /// <summary>
        /// The event is static, so there is no instance to pass as sender and null is passed
        /// instead.
        /// </summary>
        protected static void OnActiveDocumentFormChanged(GenericEventArgs<DocumentForm> e)
        {
            if (ActiveDocumentFormChanged != null)
                ActiveDocumentFormChanged(null, e);
        }
        #endregion     Properties   ========================


        #region        Can Resize   ========================
        /// <summary>
        /// Holds the ribbon height from the moment full-screen mode starts. FullscreenMode restores
        /// it when the mode ends.
        /// </summary>
        private int _ribbonControlHeight = 0;
        #endregion     Can Resize   ========================
        #region        Forms        ========================

        #region        Fields       ========================

		/// <summary>
		/// Window bounds saved when full screen starts and restored when it ends. Normal and
		/// maximized windows both get their bounds back, followed by their window state.
		/// </summary>
		private System.Drawing.Rectangle _lastBounds = default(System.Drawing.Rectangle);
		#endregion     Fields       ========================

		#region        Constructor  ========================
		/// <summary>
		/// The order matters here. Designer fields exist only after InitializeComponent, the ribbon
		/// panels need their Context before they are measured or used, and the ribbon height is
		/// computed after every panel has its RibbonBars.
		/// </summary>
		public DocumentForm()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(DocumentForm_Disposed);

            // No document has been assigned yet at this point, so the Edit menu starts disabled.
            // The Document setter turns it on again once a document arrives.
            buttonEditMenu.Enabled = Document != null;
            Program.Register(this);

            // The Add tab is selected first. The text ribbon later remembers whichever tab was
            // selected when it takes over (see CurrentTextView).
            ribbonControl1.SelectedRibbonTabItem = ribbonAdd;

            // Each ribbon panel gets this form as its IUIContext, so its commands reach the
            // current map through GetCurrentMap and GetMapsDocument. The text panel is the
            // exception: it gets a TextView instead, in the CurrentTextView setter.
            addRibbon1.Context = this;
            documentRibbon1.Context = this;
            mapRibbon1.Context = this;
            branchRibbon1.Context = this;
            graphicRibbon1.Context = this;
            appearanceRibbon1.Context = this;
            toolsRibbon1.Context = this;

            // The ribbon is made tall enough for the tallest RibbonBar on any tab, so switching
            // tabs never clips a bar. For example, if the tallest bar is 90 px, the strip 26 px
            // and TabGroupHeight 14 px, the height becomes 90 + 26 + 14 + 15 = 145.
            int maxHeight = 0;
            foreach (RibbonTabItem item in ribbonControl1.Items)
            {
                // The designer adds only RibbonTabItems to ribbonControl1.Items, so the foreach
                // cast above succeeds. Only RibbonBar children are measured here; any other
                // control on a panel is ignored.
                foreach (Control c in item.Panel.Controls)
                {
                    if (c is RibbonBar)
                    {
                        int ht = (c as RibbonBar).GetAutoSizeHeight();
                        if (maxHeight < ht)
                        {
                            maxHeight = ht;
                        }
                    }
                }
            }
            ribbonControl1.Height = maxHeight + ribbonControl1.RibbonStrip.Height + ribbonControl1.TabGroupHeight + 15;

			// The TextWindow getter creates the helper command on first use. Its visibility drives
			// the checked state of the notes and screenwriting buttons through
			// UpdateButtonTextScreenwritingUI.
			TextWindow.VisibleChanged += new EventHandler(TextCommand_VisibleChanged);
			// The shortcut labels are refreshed every time the Edit menu opens, not once, so they
			// always follow AppShortcut's current formatting.
			buttonEditMenu.PopupOpen += delegate(Object sender, PopupOpenEventArgs e) { SetupShortcutString(); };

            SetupTooltips();
			AppFindTarget2.Register(this);

            // The language submenu is built once here and rebuilt after every language click, so
            // its check marks follow the stored selection.
            LoadLanguagesSubItems();

            // Every open form subscribes to this static event. The handler makes sure only the
            // active form shows the restart notice.
            Common.SelectedLanguageChanged += Common_SelectedLanguageChanged;
        }
        #endregion     Constructor  ========================

		#region        Methods      ========================
		/// <summary>
		/// Every form receives the language change, but only the one that is ActiveDocumentForm
		/// shows the message. With three windows open, the user sees a single box.
		/// </summary>
		void Common_SelectedLanguageChanged(object sender, GenericEventArgs<string> e)
        {
            if (this == ActiveDocumentForm)
                MessageBoxEx.Show(this, MsgStr.RestartRequired);
        }

        /// <summary>
        /// Only the rapid fire button gets a tooltip here. Its text comes from DefaultTooltips.
        /// </summary>
        private void SetupTooltips()
        {
            ToolTipManager.Shared.SetToolTip(buttonItemRapidFire, DefaultTooltips.RapidFireMode);
        }

        /// <summary>
        /// Called from OnLoad, after the observers are registered, so that the whole form, ribbon
        /// included, gets the user's color scheme.
        /// </summary>
        private void ApplyColorScheme()
        {
            ControlUserSettings.Instance.ApplyColorScheme(this);
        }

        /// <summary>
        /// Undo, Redo, Cut, Copy, Paste, Delete and Select All have no Shortcuts of their own in
        /// the designer. Their keys are auto-dispatched by dotNetBarManager1, so this text is only
        /// the label shown next to each item.
        /// </summary>
        private void SetupShortcutString()
        {
            buttonUndo.AlternateShortCutText = ShortcutToString(Keys.Z | Keys.Control);
            buttonRedo.AlternateShortCutText = ShortcutToString(Keys.Y | Keys.Control);
            buttonCut.AlternateShortCutText = ShortcutToString(Keys.X | Keys.Control);
            buttonCopy.AlternateShortCutText = ShortcutToString(Keys.C | Keys.Control);
            buttonPaste.AlternateShortCutText = ShortcutToString(Keys.V | Keys.Control);
            buttonDelete.AlternateShortCutText = ShortcutToString(Keys.Delete);
            buttonSelectAll.AlternateShortCutText = ShortcutToString(Keys.A | Keys.Control);
        }

        /// <summary>
        /// Uses AppShortcut's formatting, so the menu labels match the text used elsewhere for the
        /// same keys.
        /// </summary>
        private static string ShortcutToString(Keys key)
        {
            return SyvoRa.AppShortcut.ShortcutToString(key);
        }

        /// <summary>
        /// The base call runs first, so FormClosing subscribers are notified before the save
        /// prompt. If RequestCloseDocument returns false (the user cancelled, or the save failed),
        /// the window stays open. On success the document has already been set to null.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!RequestCloseDocument())
                e.Cancel = true;
        }

        /// <summary>
        /// If this form is the active one, ActiveDocumentForm is cleared, which raises
        /// ActiveDocumentFormChanged with null. The observers are removed with the same DesignMode
        /// test that OnLoad used when adding them.
        /// </summary>
        void DocumentForm_Disposed(object sender, EventArgs e)
        {
            if (ActiveDocumentForm == this)
                ActiveDocumentForm = null;
            if (!DesignMode)
                UnregisterGNUstep();
        }

        /// <summary>
        /// Observers are added here rather than in the constructor, so a designer-time instance
        /// never subscribes. GetValidForm is called on the text and outline helpers so their forms
        /// exist before their events are hooked.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            RegisterGNUstep();
            // TextTypeChanged keeps the notes and screenwriting buttons in step. EditingStarted on
            // the outline window makes the map view stop its own text editing.
            TextWindow.GetValidForm().TextTypeChanged += new EventHandler(DocumentForm2_TextTypeChanged);
            OutlineWindow.GetValidForm().EditingStarted += new EventHandler(DocumentForm2_EditingStarted);
            ApplyColorScheme();

            if (CurrentView != null)
                CurrentView.FocusAppropriately();
        }

        /// <summary>
        /// The static NovaView.ActiveView is set before ActiveDocumentForm. Handlers of
        /// ActiveDocumentFormChanged therefore already see this form's view as the active one.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            NovaView.ActiveView = CurrentView;
            ActiveDocumentForm = this;
            if (CurrentView != null)
                CurrentView.FocusAppropriately();
        }

        /// <summary>
        /// Observers are keyed by notification name and are shared by every form. Each handler
        /// below therefore checks that the notification concerns this form's document before
        /// acting. The zoom and scale notifications share one handler.
        /// </summary>
        private void RegisterGNUstep()
        {
            // /////////// OBSERVERS ///////////////
            var observers = ObjectiveCBridge.Observers;
            observers["UpdateMapTabsNotification"] += new Action<NSNotification>(NUpdateMapTabsNotification);
            observers["ShowAttachedTextWindowNotification"] += new Action<NSNotification>(NShowAttachedText);
            observers["ShowAttachedScreenwriterTextNotification"] += NShowAttachedScreenwritingText;
            observers["NMMapZoomNeedsUpdateNotification"] += new Action<NSNotification>(NZoomScaleNotif);
            observers["NMMapScaleNeedsUpdateNotification"] += new Action<NSNotification>(NZoomScaleNotif);
        }

        /// <summary>
        /// Removes the same five handlers that RegisterGNUstep added, name for name. It runs from
        /// the Disposed handler, so a disposed form stops receiving notifications.
        /// </summary>
        private void UnregisterGNUstep()
        {
            // /////////// OBSERVERS ///////////////
            var observers = ObjectiveCBridge.Observers;
            observers["UpdateMapTabsNotification"] -= new Action<NSNotification>(NUpdateMapTabsNotification);
            observers["ShowAttachedTextWindowNotification"] -= new Action<NSNotification>(NShowAttachedText);
            observers["ShowAttachedScreenwriterTextNotification"] -= NShowAttachedScreenwritingText;
            observers["NMMapZoomNeedsUpdateNotification"] -= new Action<NSNotification>(NZoomScaleNotif);
            observers["NMMapScaleNeedsUpdateNotification"] -= new Action<NSNotification>(NZoomScaleNotif);
        }

        /// <summary>
        /// The notification object is taken to be the map whose zoom or scale changed. The status
        /// bar is refreshed only when that map belongs to this form's document. Any object that is
        /// not an NMMap makes the cast throw.
        /// </summary>
        void NZoomScaleNotif(NSNotification notif)
        {
            if (this.Document == null)
                return;
            Object o = notif.Object();
            NMMap map = (NMMap)o;
            NMMapsDoc doc = map.Document();
            if (doc != this.Document)
                return;
            UpdateScaleAndZoom();
        }
        
        /// <summary>
        /// Shows the notes text window for a branch. The shared handler does the filtering.
        /// </summary>
        void NShowAttachedText(NSNotification n)
        {
            HandleShowAttachedTextNotification(n, false);
        }
        /// <summary>
        /// Same as NShowAttachedText, but switches the text window to screenwriting.
        /// </summary>
        void NShowAttachedScreenwritingText(NSNotification n)
        {
            HandleShowAttachedTextNotification(n, true);
        }
        /// <summary>
        /// Needs a user-info dictionary whose "branch" entry is an NMMapBranch of a map in this
        /// document. Anything else is ignored. The attached text object may be null, in which case
        /// the window's category is left as it was.
        /// </summary>
        private void HandleShowAttachedTextNotification(NSNotification n, bool screenwriting)
        {
            Object o = n.Object();
            if (n.UserInfo() == null)
                return;
            NSDictionary dict = n.UserInfo();
            // The notification object is cast to NMAttachedText. A null object passes the cast and
            // only skips the category step below.
            NMAttachedText text = (NMAttachedText)n.Object();
            NSString key = new NSString("branch");
            if (dict.ObjectForKey(key) != null)
            {
                id branch = dict.ObjectForKey(key);
                if (branch is NMMapBranch)
                {
                    NMMapBranch b = branch as NMMapBranch;
                    if (b.Map().Document() == this.Document)
                    {
                        if (text != null)
                        {
                            String cat = (String)text.Category();
                            TextWindow.GetValidForm().Category = cat;
                        }
                        // The type is set before the window becomes visible. Both changes raise
                        // events that end in UpdateButtonTextScreenwritingUI, so the buttons end
                        // up matching the final state.
                        TextWindow.GetValidForm().TextType = screenwriting ? TextType.ScreenWriter : TextType.Notes;
                        TextWindow.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the tabs in step with the document's map list. It returns early while
        /// PersistMapOrder is reordering maps (the tabs already hold the new order), while
        /// AddMapTab is building a tab, and when there is no document.
        /// </summary>
        private void NUpdateMapTabsNotification(NSNotification n)
        {
            if (_persistingMapOrder)
                return;
            if (creatingTab)
                return;
            if (Document == null)
                return;

            // settingCurrentMapNumber is true only when the CurrentView setter itself changed the
            // document's current map. In that case the map list has not changed, so only the
            // selection code below runs.
            if (settingCurrentMapNumber == false)
            {
                // Marks the tab titles as stale. The next map view to paint clears this flag and
                // renames its own tab from its map's name.
                dirtyTitle = true;

                // Used as a set of the maps the document holds now.
                Dictionary<NMMap, NMMap> maps = new Dictionary<NMMap, NMMap>();

                foreach (NMMap map in Document.Maps())
                {
                    maps[map] = map;
                }

                // Maps each shown map to its tab. Every document-side tab is assumed to be a
                // PanelDockContainer whose first control is a NovaView, which is how AddMapTab
                // builds them.
                Dictionary<NMMap, DockContainerItem> docks = new Dictionary<NMMap, DockContainerItem>();

                foreach (DockContainerItem item in ViewDockContainers)
                {
                    PanelDockContainer panel = (PanelDockContainer)item.Control;
                    NovaView view = (NovaView)panel.Controls[0];
                    NMMap map = view.Document;
                    docks[map] = item;
                }

                // The difference between the two sets drives the changes. For example, with
                // document maps {A, B, C} and tabs {A, B, D}, C gets a new tab and D's tab is
                // removed.
                List<NMMap> newMaps = new List<NMMap>();
                List<NMMap> mapsToRemove = new List<NMMap>();

                foreach (NMMap map in maps.Keys)
                {
                    if (!docks.ContainsKey(map))
                        newMaps.Add(map);
                }

                foreach (NMMap map in docks.Keys)
                {
                    if (!maps.ContainsKey(map))
                        mapsToRemove.Add(map);
                }

                // New tabs go to the focused document bar, or to the first one, or to a newly
                // created bar when none exists.
                Bar bar = GetActiveDocumentBar();

                foreach (NMMap map in newMaps)
                {
                    // AddMapTab makes each new tab current. The selection code after the loop
                    // moves the selection back to the document's current map.
                    AddMapTab(bar, map);
                }

                foreach (NMMap map in mapsToRemove)
                {
                    Remove(docks[map]);
                }
            }

            // Update tabs selection
            NMMap map2 = (NMMap)Document.Maps().ObjectAtIndex((uint)Document.CurrentMapNumber());
            // Looks for the tab that shows the document's current map. viewSel stays null if that
            // tab is already selected and current, so nothing changes in that case.
            NovaView viewSel = null;
            DockContainerItem itemSel = null;
            foreach (Bar bar in dotNetBarManager1.Bars)
            {
                if (bar.DockSide == eDockSide.Document)
                {
                    foreach (DockContainerItem item in bar.Items)
                    {
                        PanelDockContainer panel = (PanelDockContainer)item.Control;
                        NovaView view = (NovaView)panel.Controls[0];
                        if (view.Document == map2)
                        {
                            // Only this bar's loop ends here. The outer loop still looks at the
                            // other document bars, but a map is shown in only one tab.
                            if (item.Selected && view == CurrentView)
                                break;
                            viewSel = view;
                            itemSel = item;
                            break;
                        }
                    }
                }
            }
            // When a different tab must be shown, it is selected and made current, which writes
            // the same index back through PublicSetCurrentMap. The extra focus call happens only
            // when this form already holds the focus.
            if (viewSel != null)
            {
                itemSel.Selected = true;
                CurrentView = viewSel;
                if (this.ContainsFocus)
                    viewSel.FocusAppropriately();
            }
        }

        /// <summary>
        /// Takes a tab out of its bar, drops the bar once it has no tabs left, and disposes the
        /// item. The dock manager's closing event is not involved.
        /// </summary>
        private void Remove(DockContainerItem dci)
        {
            Bar bar = dotNetBarManager1.GetItemBar(dci);
            bar.Items.Remove(dci);
            bar.RecalcLayout();
            if (bar.Items.Count == 0)
                dotNetBarManager1.Bars.Remove(bar);
            dci.Dispose();
        }
        #endregion     Methods      ========================
        #endregion     Forms        ========================


        #region        Application menu ========================
        /// <summary>
        /// Refreshed every time the application menu opens. Print and Print Preview need both
        /// printing support and a document, and the visit item's caption is built from the
        /// distributor's name.
        /// </summary>
        private void buttonAppMenu_ExpandChange(object sender, EventArgs e)
        {
            buttonPreferences.Checked = preferences != null && preferences.Visible;
            buttonVisitMineTro.Text = string.Format(MsgStr.visitDistributor, LicenseUtil.Distributor.Name);
            bool canPrint = NMPrintDialog.CanPrint && Document != null;
            buttonPrint.Enabled = canPrint;
            buttonPrintPreview.Enabled = canPrint;
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            NewDocument();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            OpenDocument();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            RequestCloseDocument();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        /// <summary>
        /// The list is rebuilt each time the submenu opens, not when it closes. It shows only
        /// recent files that still exist on disk, and its Clear also drops the designer's
        /// placeholder item.
        /// </summary>
        private void buttonRecent_ExpandChange(object sender, EventArgs e)
        {
            ButtonItem button = (ButtonItem)sender;
            if (button.Expanded)
            {
                button.SubItems.Clear();
                ButtonItem item;
                foreach (string file in RecentFiles)
                {
                    if (System.IO.File.Exists(file))
                    {
                        item = new ButtonItem();
                        item.Text = file;
                        item.Click += new EventHandler(butARecentFile_Click);
                        button.SubItems.Add(item);
                    }
                }
                // When no recent file exists, a "---" item is shown so the submenu is not empty.
                // It has no click handler.
                if (button.SubItems.Count == 0)
                {
                    ButtonItem empty = new ButtonItem("---");
                    empty.Text = "---";
                    button.SubItems.Add(empty);
                }
            }
        }

        /// <summary>
        /// The item's text is the full path stored in the recent-files list, so it is passed
        /// straight to OpenDocument.
        /// </summary>
        private void butARecentFile_Click(object sender, EventArgs e)
        {
            ButtonItem item = (ButtonItem)sender;
            OpenDocument(item.Text);
        }

        /// <summary>
        /// Each import builds a reader and hands it to OpenDocument(NMReader). That method loads
        /// the document, disposes the reader and places the result in this form or a new one.
        /// </summary>
        private void buttonImportMindManagerXML_Click(object sender, EventArgs e)
        {
            OpenDocument((NMReader)new MindManagerXMLImport());
        }

        private void buttonImportOmniOutline_Click(object sender, EventArgs e)
        {
            OpenDocument((NMReader)new OmniOutlineImport());
        }

        private void buttonImportOPML_Click(object sender, EventArgs e)
        {
            OpenDocument((NMReader)new OpmlReader());
        }

        /// <summary>
        /// Exports reuse reader objects. SaveDocument passes them only the document's first map
        /// (index 0), whichever tab is current.
        /// </summary>
        private void buttonExportMindManager_Click(object sender, EventArgs e)
        {
            SaveDocument(new MindManagerXMLImport());
        }

        private void buttonExportScreenWriter_Click(object sender, EventArgs e)
        {
            SaveDocument(new ScreenScriptExports());
        }

        private void buttonExportRTF_Click(object sender, EventArgs e)
        {
            SaveDocument(new RtfExports());
        }

        private void buttonExportPNG_Click(object sender, EventArgs e)
        {
            SaveDocument(new ImageExports(ImageExportType.Png));
        }

        private void buttonExportJPEG_Click(object sender, EventArgs e)
        {
            SaveDocument(new ImageExports(ImageExportType.Jpeg));
        }

        /// <summary>
        /// A month trial shows the trial alert. Licensed, demo and any other mode show the license
        /// details dialog.
        /// </summary>
        private void buttonLicense_Click(object sender, EventArgs e)
        {
            switch (LicenseUtil.LicenseMode)
            {
                case LicenseMode.MonthTrial:
                    using (TrialLicenceAlert alert = new TrialLicenceAlert())
                    {
                        alert.Confirm();
                    }
                    break;
                case LicenseMode.Licensed:
                case LicenseMode.Demo:
                default:
                    using (DisplayLicense display = new DisplayLicense())
                    {
                        display.ShowDialog();
                    }
                    break;
            }
        }

        /// <summary>
        /// Stops early when no network is up. The key-entry dialog is created before the purchase
        /// window and disposed either way. It is shown only when the purchase window returns a
        /// result.
        /// </summary>
        private void buttonPurchase_Click(object sender, EventArgs e)
        {
            if (!IsNetworkConnectionAvailable())
                return;
            using (EnterLicenseKey enterKey = new EnterLicenseKey())
            {
                LicenseUtil.PurchaseResult result = LicenseUtil.ShowPurchaseWindow();
                if (result != null)
                {
                    enterKey.SetLicence(result);
                    enterKey.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Needs a network connection, like the other online commands. LicenseUtil opens the page.
        /// </summary>
        private void buttonVisitMineTro_Click(object sender, EventArgs e)
        {
            if (!IsNetworkConnectionAvailable())
                return;
            LicenseUtil.ShowVisitMineTro();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void buttonPrintPreview_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }

        /// <summary>
        /// The Preferences getter fetches the shared dialog on first use, so every form opens the
        /// same instance.
        /// </summary>
        private void buttonPreferences_Click(object sender, EventArgs e)
        {
            Preferences.ShowPreference();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Quit();
        }

        /// <summary>
        /// Shows the about box modally and disposes it when it closes.
        /// </summary>
        private void buttonAboutMineTro_Click(object sender, EventArgs e)
        {
            using (AboutBox about = new AboutBox())
            {
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Checks for updates against the running version taken from Application.ProductVersion,
        /// after the network test.
        /// </summary>
        private void buttonCheckUpdate_Click(object sender, EventArgs e)
        {
            if (!IsNetworkConnectionAvailable())
                return;
            using (UpdateDialog update = new UpdateDialog())
            {
                update.CheckForUpdate(new Version(Application.ProductVersion), "MineTro", true);
            }
        }

        private void buttonMineTroWebSite_Click(object sender, EventArgs e)
        {
            if (!IsNetworkConnectionAvailable())
                return;
            WebSite();
        }

        private void buttonManual_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Without a document, nothing happens. An InvalidPrinterException, for example when no
        /// printer is installed, becomes an error box. Any other exception passes to the caller.
        /// </summary>
        public void Print()
        {
            if (Document == null)
                return;
            try
            {
                using (NMPrintDialog dialog = new NMPrintDialog(Document))
                {
                    dialog.PrintDocument();
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException ex)
            {
                MessageBoxEx.Show(ex.Message, MsgStr.PrintingFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same flow as Print, but opens the preview instead of printing.
        /// </summary>
        public void PrintPreview()
        {
            if (Document == null)
                return;
            try
            {
                using (NMPrintDialog dialog = new NMPrintDialog(Document))
                {
                    dialog.PreviewDocument();
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException ex)
            {
                MessageBoxEx.Show(ex.Message, MsgStr.PrintingFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the compiled help file through a relative path with Help.ShowHelp. F1 reaches it
        /// through the Manual button's shortcut.
        /// </summary>
        public void ShowHelp()
        {
            Help.ShowHelp(this, "../MineTroManual.chm");
        }

        /// <summary>
        /// Static, so it can be used without a form. It sends the fixed address to OpenWebSite.
        /// </summary>
        public static void WebSite()
        {
            OpenWebSite("http://www.vendor.example");
        }

        public static void OpenWebSite(string url)
        {
            // Without a browser the address is shown instead of an error.
            MineTro.Utils.Shell.OpenWebBrowser(url);
        }

        /// <summary>
        /// Only an OK answer reaches Program.Quit. Cancel or closing the box leaves everything
        /// open.
        /// </summary>
        public void Quit()
        {
            if (MessageBoxEx.Show(MsgStr.window_QUIT_MSG, MsgStr.window_QUIT, MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;
            Program.Quit();
        }

        /// <summary>
        /// Lazily stores PreferenceDialog.Shared in the static field, so every form reuses one
        /// dialog.
        /// </summary>
        public static PreferenceDialog Preferences
        {
            get
            {
                if (preferences == null)
                    preferences = PreferenceDialog.Shared;
                return preferences;
            }
        }
        #endregion     Application menu ========================


        #region        Save load    ========================

        #region        Fields       ========================
        /// <summary>
        /// True while UpdateScaleAndZoom writes values into the zoom and scale boxes. Their
        /// ValueChanged handlers check it, so those writes are not sent back to the map.
        /// </summary>
        private bool _ignoreChange = false;
        #endregion     Fields       ========================
        
        /// <summary>
        /// Changing the document rebuilds the whole window. Old tabs are disposed, one tab is
        /// created per map in document order, the saved current map is selected again, and undo
        /// history is cleared, so a freshly loaded document counts as unchanged.
        /// </summary>
        public NMMapsDoc Document 
        {
            get
            {
                return this.document;
            }
            set 
            {
                // Assigning the same document again does nothing, so its undo history is kept.
                if (this.document == value)
                    return;
                document = value;
                this.SuspendLayout();

                // Clears every document bar and sets CurrentView to null before new tabs are
                // added, so no view of the old document stays current.
                RemoveAllDocumentTabs();

                // RemoveAllDocumentTabs has just removed every document bar, so this call creates
                // a new, empty one. That happens even when the new document is null.
                Bar bar = GetActiveDocumentBar();
                String filename = null;

                if (document != null)
                {
                    // The title uses the file name without folder or extension. An unnamed
                    // document leaves filename null, and the Title setter turns that into the
                    // untitled text.
                    NSString fname = document.Filename();
                    if (fname != null && fname.Length() > 0)
                    {
                        filename = fname.ToString();
                        filename = System.IO.Path.GetFileNameWithoutExtension(filename);
                    }

                    // Each AddMapTab makes its own view current, so the view matching
                    // CurrentMapNumber is captured as the loop reaches it. For example, with 3
                    // maps and current number 1, the loop ends on map 2's view and then switches
                    // back to map 1's. A number outside the range leaves no view current.
                    int number = (int)document.CurrentMapNumber();
                    NovaView currentView = null;
                    uint maps = document.CountOfMaps();
                    for (uint i = 0; i < maps; i++)
                    {
                        NMMap map = (NMMap)document.ObjectInMapsAtIndex(i);
                        AddMapTab(bar, map);
                        if (i == (uint)number)
                            currentView = CurrentView;
                    }
                    CurrentView = currentView;
                    // Open undo groups are closed before the history is cleared.
                    // RequestCloseDocument treats CanUndo as "has unsaved changes", so building
                    // the tabs must not count as an edit.
                    while (document.UndoManager().GroupingLevel() > 0)
                        document.UndoManager().EndUndoGrouping();
                    document.UndoManager().RemoveAllActions();

                }
                else
                {
                    CurrentView = null;
                }

                Title = filename;

                this.ResumeLayout();
                // The Edit menu is enabled exactly when a document is shown. The constructor
                // applies the same rule.
                buttonEditMenu.Enabled = Document != null;
                // Refreshes the zoom and scale controls for the new current map, or disables them
                // when there is none.
                UpdateScaleAndZoom();

                // Raised last, after tabs, title and controls have been updated.
                OnDocumentChanged();
            }
        }

        #region        Events       ========================
        /// <summary>
        /// Raised by the Document setter once the new document is fully shown, including when it
        /// becomes null.
        /// </summary>
        public event EventHandler DocumentChanged;
        protected virtual void OnDocumentChanged()
        {
            if (DocumentChanged != null)
                DocumentChanged(this, EventArgs.Empty);
        }
        #endregion     Events       ========================

        /// <summary>
        /// Each access builds a new RecentFiles object for the ".nmind" extension. Reading and
        /// adding therefore go through separate instances.
        /// </summary>
        public ZendeRel.Utils.RecentFiles RecentFiles
        {
            get { return new ZendeRel.Utils.RecentFiles(".nmind"); }
        }

        /// <summary>
        /// Builds a two-entry open/save filter, mind maps (*.nmind) and all files (*.*), with
        /// localized labels.
        /// </summary>
        private static string FileFilter
        {
            get
            {
                StringBuilder b = new StringBuilder();
                b.Append(MsgStr.file_MindMap);
                b.Append("|*.nmind|");
                b.Append(MsgStr.file_AllFiles);
                b.Append("|*.*");
                return b.ToString();
            }
        }

        /// <summary>
        /// An empty form takes the new document itself. Otherwise a new form is shown first and
        /// then given the document, so its tabs are built in a form that is already visible.
        /// </summary>
        public void NewDocument()
        {
            NMMapsDoc doc = CreateDocument();
            if (Document == null)
            {
                Document = doc;
                return;
            }
            DocumentForm form = new DocumentForm();
            form.Show();
            form.Document = doc;
        }

        public static NMMapsDoc CreateDocument()
        {
            return NMHelper.CreateDocument();
        }

        /// <summary>
        /// Opens an empty window. Its tabs appear only once it is given a document.
        /// </summary>
        public void NewWindow()
        {
            DocumentForm form = new DocumentForm();
            Program.Register(form);
            form.Show();
        }

        public void OpenDocument()
        {
            OpenDocumentInternal();
        }

        /// <summary>
        /// Returns the form that received the opened document, which may be this one or a new one.
        /// It returns null when the dialog is cancelled or the file cannot be read. The
        /// copy-to-other-document command relies on that result.
        /// </summary>
        protected DocumentForm OpenDocumentInternal()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.RestoreDirectory = true;
                dialog.Filter = FileFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                    return OpenDocument(dialog.FileName);
            }
            return null;
        }

        /// <summary>
        /// A missing or unreadable file returns null and leaves the recent list alone. On success,
        /// the path is stored on the document and its undo history is cleared before it is shown,
        /// so it opens as unchanged.
        /// </summary>
        public DocumentForm OpenDocument(string filename)
        {
            if (!System.IO.File.Exists(filename))
                return null;
            NMMapsDoc doc = NMHelper.OpenFile(filename);
            if (doc == null)
                return null;
            doc.SetMDFilename(new NSString(filename));
            while (doc.UndoManager().GroupingLevel() > 0)
                doc.UndoManager().EndUndoGrouping();
            doc.UndoManager().RemoveAllActions();
            DocumentForm form = OpenDocument(doc);
            RecentFiles.Add(filename);
            return form;
        }

        /// <summary>
        /// Shows the wait cursor while loading and restores the old one in finally. The reader is
        /// disposed only when LoadFile returns normally. A null document gives null.
        /// </summary>
        public DocumentForm OpenDocument(NMReader reader)
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                NMMapsDoc doc = reader.LoadFile();
                reader.Dispose();
                if (doc != null)
                    return OpenDocument(doc);
            }
            finally
            {
                Cursor.Current = cursor;
            }
            return null;
        }

        /// <summary>
        /// If NMHelper reports the current document as the default one, it is dropped without
        /// asking and this form takes the new document. Any other document stays, and a new
        /// registered form is shown and activated for the incoming one.
        /// </summary>
        public DocumentForm OpenDocument(NMMapsDoc doc)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            if (NMHelper.IsDefaultDocument(Document))
                Document = null;
            if (Document == null)
            {
                Document = doc;
                return this;
            }
            DocumentForm form = new DocumentForm();
            Program.Register(form);
            form.Show();
            form.Document = doc;
            form.Activate();
            return form;
        }

        /// <summary>
        /// Exports are refused in unlicensed mode. Only map 0 is passed to the reader, and the wait
        /// cursor is restored even if the save throws.
        /// </summary>
        private void SaveDocument(NMReader reader)
        {
            if (!NMRuntime.AppLicensed)
            {
                MessageBoxEx.Show(MsgStr.NoSaveInDemoMode);
                return;
            }
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                NMMapsDoc doc = Document;
                if (doc == null)
                    return;
                reader.Save((NMMap)doc.ObjectInMapsAtIndex(0));
                reader.Dispose();
            }
            finally
            {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Called for autosave. A default document is never written. Save and Save(doc, filename)
        /// check AutoSaveManager.IsAutosaving to avoid dialogs and to write beside the real file.
        /// </summary>
        public void AutoSave()
        {
            if (NMHelper.IsDefaultDocument(Document))
                return;
            Save();
        }

        /// <summary>
        /// Returns true when the document was saved or there is nothing to save. The map order is
        /// taken from the tabs first, so the file stores the maps in the order the user arranged.
        /// </summary>
        public bool Save()
        {
            if (Document == null)
                return true;
            PersistMapOrder();
            NSString fname = Document.Filename();
            // A document that was never saved goes through Save As. Its result, including a
            // cancelled dialog, is returned. Autosave has no file to write it to and opens no dialog.
            if (fname == null || fname.Length() == 0)
                return !AutoSaveManager.IsAutosaving && SaveAs();
            string filename = fname.ToString();
            try
            {
                // A backup is made only for a manual save over an existing file, and only when the
                // preference asks for it. For example, "plan.nmind" is copied over "plan.nmbak",
                // replacing any older backup.
                if (!AutoSaveManager.IsAutosaving && System.IO.File.Exists(filename) && NMPreferences.cls_SaveBackup())
                {
                    string backup = System.IO.Path.ChangeExtension(filename, ".nmbak");
                    System.IO.File.Copy(filename, backup, true);
                    SetStatus(string.Format(MsgStr.SaveFileSuccessDetail, backup));
                }
                return Save(Document, filename);
            }
            catch (IOException ex)
            {
                // These handlers catch failures of the backup copy. Save(doc, filename) catches
                // its own write errors and returns false.
                ShowSaveFileFailedMessageBox(fname != null ? fname.ToString() : MsgStr.NoFileSpecified, ex.Message);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                ShowSaveFileFailedMessageBox(fname != null ? fname.ToString() : MsgStr.NoFileSpecified, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the document to a named file. Unlicensed mode returns false, silently during
        /// autosave and with a message otherwise. An empty name throws ArgumentException.
        /// </summary>
        private bool Save(NMMapsDoc doc, string filename)
        {
            if (!NMRuntime.AppLicensed)
            {
                if (AutoSaveManager.IsAutosaving)
                    return false;
                MessageBoxEx.Show(MsgStr.NoSaveInDemoMode);
                return false;
            }
            string originalFilename = filename;
            if (doc == null)
                return true;
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentException("Filename required");
            // Autosave never touches an existing file. For example, "plan.nmind" is autosaved to
            // "plan.nmautosave". A file that does not exist yet is autosaved under its real name.
            if (AutoSaveManager.IsAutosaving && System.IO.File.Exists(originalFilename))
                filename = System.IO.Path.ChangeExtension(filename, ".nmautosave");
            try
            {
                NMHelper.SaveFile(Document, filename);
                if (AutoSaveManager.IsAutosaving)
                    SetStatus(string.Format(MsgStr.Autosave_success, filename));
                else
                    SetStatus(string.Format(MsgStr.SaveFileSuccessDetail, filename));
            }
            catch (IOException ex)
            {
                ShowSaveFileFailedMessageBox(filename, ex.Message);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                ShowSaveFileFailedMessageBox(filename, ex.Message);
                return false;
            }
            // The title and the recent list use the name the caller asked for, never the autosave
            // name.
            Title = System.IO.Path.GetFileNameWithoutExtension(originalFilename);
            RecentFiles.Add(originalFilename);
            // Autosave returns before clearing the undo history, so the document still counts as
            // changed and closing will still offer to save.
            if (AutoSaveManager.IsAutosaving)
                return true;
            while (doc.UndoManager().GroupingLevel() > 0)
                doc.UndoManager().EndUndoGrouping();
            doc.UndoManager().RemoveAllActions();
            return true;
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or writing fails. The chosen path is stored
        /// on the document only after a successful write, so later Save calls go to the new file.
        /// </summary>
        public bool SaveAs()
        {
            if (Document == null)
                return true;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.RestoreDirectory = true;
                string defaultName = GetDefaultFilename();
                dialog.FileName = defaultName;
                dialog.Filter = FileFilter;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                // Nothing written (demo mode, an IO error) keeps the document's old name.
                if (!Save(Document, dialog.FileName))
                    return false;
                Document.SetMDFilename(new NSString(dialog.FileName));
                return true;
            }
        }

        /// <summary>
        /// Returns the document's current file name if it has one. Otherwise it builds a name from
        /// the first map's name, removing characters not allowed in file names and collapsing runs
        /// of spaces.
        /// </summary>
        private string GetDefaultFilename()
        {
            string filename = (string)Document.Filename();
            if (string.IsNullOrEmpty(filename))
            {
                string name = NMHelper.GetMapName((NMMap)Document.Maps().ObjectAtIndex(0));
                filename = MineTro.Utils.IO.Path.RemoveMultipleWhiteSpaces(MineTro.Utils.IO.Path.RemoveInvalidFilenameCharacters(name));
            }
            return filename;
        }

        /// <summary>
        /// Doubles each ampersand so the tab shows it as a literal character instead of reading it
        /// as a mnemonic marker. For example, "R&amp;D" becomes "R&amp;&amp;D". Null gives an empty
        /// string.
        /// </summary>
        private string GetTabName(string text)
        {
            if (text == null)
                return "";
            StringBuilder b = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '&')
                    b.Append("&&");
                else
                    b.Append(ch);
            }
            return b.ToString();
        }

        /// <summary>
        /// During autosave, failures go only to the status message provider, so an unattended save
        /// never opens a dialog.
        /// </summary>
        private static void ShowSaveFileFailedMessageBox(string filename, string errorMessage)
        {
            if (AutoSaveManager.IsAutosaving)
            {
                StatusMessageProvider.SetUserMessage(string.Format(MsgStr.AutosaveFileFailed, filename, errorMessage), StatusMessagePriority.Normal);
                return;
            }
            MessageBoxEx.Show(string.Format(MsgStr.SaveFileFailedDetail, filename, errorMessage), MsgStr.SaveFileFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Exports the maps chosen in the dialog from the current map's document, using that
        /// document's metadata. The cursor is reset in finally. A failure to open the created file
        /// gives a message, while a failure in the export itself passes to the caller.
        /// </summary>
        private void buttonItemExportToPDF_Click(object sender, EventArgs e)
        {
            if (CurrentMap == null)
                return;
            using (PdfExportDialog dialog = new PdfExportDialog(CurrentMap.Document()))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        PdfExport.ExportToFile(dialog.MapsToExport, dialog.TargetFilePath, dialog.ExportMapBackground, PdfExport.PdfDocumentMetadata.FromMineTroDocumentMetadata(CurrentMap.Document()));
                        if (dialog.OpenCreatedDocument)
                        {
                            try
                            {
                                MineTro.Utils.Shell.ExecuteShell(dialog.TargetFilePath);
                            }
                            catch (Exception)
                            {
                                MessageBoxEx.Show(MsgStr.UnableToOpenPdf, MsgStr.problem, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the user cancels or the save fails. The undo manager's CanUndo is
        /// used as the unsaved-changes test. After Yes (or any other answer that is not No or
        /// Cancel) and a successful save, or after No, the document is removed from the form while
        /// the form stays open.
        /// </summary>
        public bool RequestCloseDocument()
        {
            if (Document == null)
                return true;

            if (Document.UndoManager().CanUndo())
            {
                NSString filename = Document.Filename();
                // A document that was never saved has no file name and is called untitled in the
                // prompt.
                String filenameWithoutPath = filename == null ? MsgStr.Untitled : System.IO.Path.GetFileName(filename.ToString());
                String message = String.Format(null, MsgStr.WouldYouLikeSaveFile, filenameWithoutPath);
                DialogResult rs = MessageBoxEx.Show(message, MsgStr.SaveChanges, MessageBoxButtons.YesNoCancel);
                switch (rs)
                {
                    case DialogResult.No: break;
                    case DialogResult.Cancel: return false;
                    case DialogResult.Yes:
                    default:
                        if (!Save())
                            return false;
                        break;
                }
            }
            Document = null;
            return true;
        }

        /// <summary>
        /// Asks first, then removes the current map from the document. This method does not touch
        /// any tab directly.
        /// </summary>
        public void CloseActiveMap()
        {
            if (RequestCloseMindMap(CurrentMap))
                CloseMap(CurrentMap);
        }

        /// <summary>
        /// Removes the map from the document by its index in the map list. A null map is skipped.
        /// </summary>
        private void CloseMap(NMMap map)
        {
            if (map != null)
                Document.RemoveObjectFromMapsAtIndex(document.Maps().IndexOfObject(map));
        }

        /// <summary>
        /// A null map, or one NMHelper reports as the default map, may be closed without a prompt.
        /// Otherwise only Yes allows it; No and Cancel both refuse.
        /// </summary>
        public bool RequestCloseMindMap(NMMap map)
        {
            if (map == null)
                return true;

            if (NMHelper.IsDefaultMindMap(map))
                return true;

            if (MessageBoxEx.Show(MsgStr.QueryDeleteMindMapFromDocument, MsgStr.DeleteMindMap, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Reads and writes the document name shown in the caption. The getter returns an empty
        /// string for the bare product caption. Otherwise it removes the product prefix and the
        /// three characters " - " that the setter inserts.
        /// </summary>
        internal string Title
        {
            get
            {
                string txt = Text;
                if (txt == "MineTro")
                    return "";
                else
                    return txt.Substring("MineTro".Length + 3);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = MsgStr.Untitled;
                // The caption always has the form "MineTro - name"; the getter relies on this
                // prefix to get the name back.
                Text = "MineTro - " + value;
            }
        }

        #endregion     Save load    ========================


        #region        Text windows ========================
        /// <summary>
        /// If the window already shows notes, the button just shows or hides it. Otherwise it shows
        /// the window and switches it to notes. The screenwriting button below works the same way.
        /// </summary>
        private void buttonItemBranchNotesWindow_Click(object sender, EventArgs e)
        {
            if (TextWindow.GetValidForm().TextType == TextType.Notes)
            {
                TextWindow.Visible = !TextWindow.Visible;
                return;
            }
            TextWindow.Visible = true;
            TextWindow.GetValidForm().TextType = TextType.Notes;
        }

        /// <summary>
        /// Mirror of the notes button for the screenwriting text type.
        /// </summary>
        private void buttonItemScreenwritingWindow_Click(object sender, EventArgs e)
        {
            if (TextWindow.GetValidForm().TextType == TextType.ScreenWriter)
            {
                TextWindow.Visible = !TextWindow.Visible;
                return;
            }
            TextWindow.Visible = true;
            TextWindow.GetValidForm().TextType = TextType.ScreenWriter;
        }

        private void DocumentForm2_TextTypeChanged(object sender, EventArgs e)
        {
            UpdateButtonTextScreenwritingUI();
        }

        private void TextCommand_VisibleChanged(object sender, EventArgs e)
        {
            UpdateButtonTextScreenwritingUI();
        }

        /// <summary>
        /// When the text window is hidden, both buttons are unchecked. When it is visible, exactly
        /// one is checked, and any text type other than screenwriting counts as notes.
        /// </summary>
        private void UpdateButtonTextScreenwritingUI()
        {
            if (!TextWindow.Visible)
            {
                buttonItemScreenwritingWindow.Checked = false;
                buttonItemBranchNotesWindow.Checked = false;
                return;
            }
            switch (TextWindow.GetValidForm().TextType)
            {
                case TextType.ScreenWriter:
                    buttonItemScreenwritingWindow.Checked = true;
                    buttonItemBranchNotesWindow.Checked = false;
                    return;
                case TextType.Notes:
                default:
                    buttonItemScreenwritingWindow.Checked = false;
                    buttonItemBranchNotesWindow.Checked = true;
                    return;
            }
        }
        #endregion     Text windows ========================


        #region        Feedback     ========================
        private void buttonItemSendFeedback_Click(object sender, EventArgs e)
        {
            OpenNewFeedbackReport();
        }

        private void buttonItemSendDefectReport_Click(object sender, EventArgs e)
        {
            OpenNewDefectReport();
        }

        /// <summary>
        /// Fills the defect template with product name and version and the OS description, then
        /// opens a new e-mail message with it. The feedback method below works the same way with
        /// its own template and subject.
        /// </summary>
        private void OpenNewDefectReport()
        {
            string body = string.Format(MsgStr.DefectReportTemplate, Application.ProductName + Application.ProductVersion, OSName.GetOS() + "(" + Environment.OSVersion + ")");
            MineTro.Utils.EMail.CreateNewEMailMessage("windows-bugs@vendor.example", "Defect report", body);
        }

        private void OpenNewFeedbackReport()
        {
            string body = string.Format(MsgStr.FeedbackTemplate, Application.ProductName + Application.ProductVersion, OSName.GetOS() + "(" + Environment.OSVersion + ")");
            MineTro.Utils.EMail.CreateNewEMailMessage("feedback@vendor.example", "Feedback", body);
        }
        #endregion     Feedback     ========================


        #region        Views        ========================

        #region        Fields       ========================
        /// <summary>
        /// Backing field for CurrentView. The form's current map is always this view's document.
        /// </summary>
        private NovaView currentView;
        #endregion     Fields       ========================

        #region        Events       ========================
        /// <summary>
        /// SelectionChanged forwards every view's selection changes and is also raised when the
        /// current view changes. ActiveViewChanged is static and carries the form whose view
        /// changed.
        /// </summary>
        public event EventHandler SelectionChanged;
        public static event Action<DocumentForm> ActiveViewChanged;
        public event EventHandler CurrentMapChanged;
        public event EventHandler CurrentViewChanged;
        #endregion     Events       ========================

        /// <summary>
        /// The bars are gathered first and removed afterwards, because removing them from Bars
        /// while enumerating it would break the enumeration. Each bar is disposed, then the current
        /// view and the text ribbon are cleared.
        /// </summary>
        private void RemoveAllDocumentTabs()
        {
            List<Bar> bars = new List<Bar>();
            foreach (Bar bar in dotNetBarManager1.Bars)
            {
                if (bar.DockSide == eDockSide.Document)
                    bars.Add(bar);
            }

            foreach (Bar bar in bars)
            {
                dotNetBarManager1.Bars.Remove(bar);
                bar.Dispose();
            }
            CurrentView = null;
            UpdateTextRibbon();
        }

        /// <summary>
        /// Setting a view focuses it and tells the document which map is current. It then raises
        /// ActiveViewChanged, CurrentViewChanged, CurrentMapChanged and SelectionChanged in that
        /// order, and refreshes the zoom, scale and text ribbon.
        /// </summary>
        public NovaView CurrentView
        {
            get { return currentView; }
            internal set
            {
                if (currentView == value)
                    return;
                currentView = value;
                if (currentView != null)
                    currentView.FocusAppropriately();

                // The flag tells NUpdateMapTabsNotification that this write comes from here, so
                // only tab selection is synced. For example, clicking the third tab writes index
                // 2.
                if (currentView != null &&
                    currentView.Document != null &&
                    Document != null)
                {
                    try
                    {
                        settingCurrentMapNumber = true;
                        Document.PublicSetCurrentMap((int)Document.Maps().IndexOfObjectIdenticalTo(currentView.Document));
                    }
                    finally
                    {
                        settingCurrentMapNumber = false;
                    }
                }

                if (ActiveViewChanged != null)
                    ActiveViewChanged(this);
                if (CurrentViewChanged != null)
                    CurrentViewChanged(this, EventArgs.Empty);
                if (CurrentMapChanged != null)
                    CurrentMapChanged(this, EventArgs.Empty);

                OnSelectionChanged();
                UpdateScaleAndZoom();
                UpdateTextRibbon();
            }
        }

        /// <summary>
        /// True only while the CurrentView setter is writing the current map number into the
        /// document.
        /// </summary>
        private bool settingCurrentMapNumber = false;

        public void SelectNextMap()
        {
            SelectNextMap(true);
        }

        public void SelectPreviousMap()
        {
            SelectNextMap(false);
        }

        /// <summary>
        /// Cycles through maps in visible tab order, wrapping at both ends, and needs at least two
        /// maps. For example, with 3 maps, going forward from index 2 gives (2+1)%3 = 0, and going
        /// back from 0 gives -1, which becomes 2.
        /// </summary>
        private void SelectNextMap(bool forward)
        {
            if (Document == null || Document.Maps() == null || Document.Maps().Count() < 2)
                return;

            // The document order is first made to match the tab order, so the next map is the next
            // tab.
            PersistMapOrder();

            NMMap map = CurrentMap;
            if (map == null)
                return;

            int index;
            int count = (int)Document.Maps().Count();
            for (index = 0; index < count; index++)
            {
                if (map == Document.Maps().ObjectAtIndex((uint)index))
                    break;
            }
            int ni = (index + (forward ? 1 : -1)) % count;
            if (ni < 0)
                ni = count - 1;
            CurrentMap = (NMMap)Document.Maps().ObjectAtIndex((uint)ni);
        }

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The getter returns the current view's map, or null when there is no view. The setter
        /// picks the first view showing the given map; null, the same map, or a map with no tab
        /// changes nothing.
        /// </summary>
        public NMMap CurrentMap
        {
            get
            {
                if (currentView == null)
                    return null;
                return currentView.Document;
            }
            internal set
            {
                if (value == null || value == CurrentMap)
                    return;
                foreach (NovaView view in Views)
                {
                    if (view.Document == value)
                    {
                        CurrentView = view;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The current view itself is the edit target, or null when no tab is open.
        /// </summary>
        public IEditTarget CurrentEditTarget
        {
            get {
                if (CurrentView == null)
                    return null;
                return CurrentView;
            }
        }

        /// <summary>
        /// Refreshes the text ribbon whenever editing starts or stops in a map view. It also stops
        /// editing in the outline window, so only one text editor is active.
        /// DocumentForm2_EditingStarted does the reverse.
        /// </summary>
        private void view_IsEditingChanged(object sender, EventArgs e)
        {
            if (CurrentView == null)
                return;
            UpdateTextRibbon();

            if (CurrentView.IsEditing && OutlineWindow.GetValidForm().View.IsEditing)
            {
                OutlineWindow.GetValidForm().View.StopEditing();
            }
        }

		#endregion     Views        ========================

		#region        Drawing      ========================
		#region        Events       ========================
		public event EventHandler CurrentTextViewChanged;
		#endregion     Events       ========================

		#region        Fields       ========================
		/// <summary>
		/// The text view that is being edited now, or null. The text ribbon panel is bound to it.
		/// </summary>
		private TextViewEx currentTextView;
		/// <summary>
		/// Tab selected before the Text tab was forced in. It is restored when editing ends.
		/// </summary>
		private RibbonTabItem ribbonTabItemBeforeText;
        #endregion     Fields       ========================

        /// <summary>
        /// A text view exists only while the current map view is editing text. At all other times
        /// null is passed on, which releases the Text tab.
        /// </summary>
        private void UpdateTextRibbon()
        {
            var view = CurrentView;
            TextViewEx text = view == null ? null : (view.IsEditing ? view.EditingTextView : null);
            this.CurrentTextView = text;
        }
		
		/// <summary>
		/// When editing starts, the Text tab is selected and the previous tab is remembered, unless
		/// the Text tab is already selected. When editing ends, the remembered tab comes back only
		/// if the user is still on the Text tab.
		/// </summary>
		public TextViewEx CurrentTextView
        {
            get { return currentTextView; }
            private set 
            {
                if (currentTextView == value)
                    return;
                currentTextView = value;

                textRibbonPanel1.TextView = value;

                if (value == null)
                {
                    if (ribbonTabItemBeforeText != null)
                    {
                        if (ribbonControl1.SelectedRibbonTabItem == ribbonText)
                            ribbonControl1.SelectedRibbonTabItem = ribbonTabItemBeforeText;
                    }
                }
                else
                {
                    if (ribbonControl1.SelectedRibbonTabItem != ribbonText)
                        ribbonTabItemBeforeText = ribbonControl1.SelectedRibbonTabItem;
                    ribbonControl1.SelectedRibbonTabItem = ribbonText;
                }

                if (CurrentTextViewChanged != null)
                    CurrentTextViewChanged(this, EventArgs.Empty);
            }
        }
        #endregion     Drawing      ========================





        #region        Tabs         ========================
		#region        Fields       ========================
		/// <summary>
		/// Set while PersistMapOrder reorders the document, so tab rebuilding and repeated
		/// reordering are skipped.
		/// </summary>
		private bool _persistingMapOrder = false;
		/// <summary>
		/// Set while AddMapTab builds a tab, so the map-number change made by CurrentView does not
		/// start a tab rebuild.
		/// </summary>
		private bool creatingTab = false;
		/// <summary>
		/// Set when the maps change. The next view to paint refreshes its tab text and clears the
		/// flag.
		/// </summary>
		private bool dirtyTitle = false;
		#endregion     Fields       ========================

		#region        Methods      ========================
		/// <summary>
		/// Moves maps in the document until their order matches the tabs. For example, if the tabs
		/// read [B, A, C] and the document [A, B, C], the first step moves B from index 1 to 0. If
		/// each move takes the map out and reinserts it, the order is then [B, A, C] and no further
		/// moves happen.
		/// </summary>
		private void PersistMapOrder()
        {
            if (Document == null || _persistingMapOrder)
                return;
            _persistingMapOrder = true;

            try
            {
                NMMap[] maps = GetMapsFromTabs();
                for (int i = 0; i < maps.Length; i++)
                {
                    int index = (int)Document.Maps().IndexOfObject(maps[i]);
                    if (index != i)
                        document.PublicMoveMapFromIndexToIndex(index, i);
                }
            }
            finally
            {
                _persistingMapOrder = false;
            }
        }

        /// <summary>
        /// Collects the maps of all tabs, bar by bar, in item order. Items that are not shaped like
        /// map tabs are skipped instead of failing the casts.
        /// </summary>
        private NMMap[] GetMapsFromTabs()
        {
            List<NMMap> maps = new List<NMMap>();

            foreach (Bar bar in dotNetBarManager1.Bars)
            {
                foreach (BaseItem item in bar.Items)
                {
                    if (item is DockContainerItem)
                    {
                        DockContainerItem dt = item as DockContainerItem;
                        if (dt.Control is PanelDockContainer)
                        {
                            PanelDockContainer c = dt.Control as PanelDockContainer;
                            if (c.Controls.Count > 0 && c.Controls[0] is NovaView)
                            {
                                NovaView view = c.Controls[0] as NovaView;
                                maps.Add(view.Document);
                            }
                        }
                    }
                }
            }

            return maps.ToArray();
        }

        #endregion     Methods      ========================

        #endregion     Tabs         ========================


        #region        Panels       ========================

        #region        Fields       ========================
        /// <summary>
        /// Helper window commands, each created on first use by its property and bound to this
        /// form.
        /// </summary>
        private HelperWindowCommand<Navigator> cmdNavigator;
        private HelperWindowCommand<OutlineWindow> cmdOutline;
        private HelperWindowCommand<ImagesWindow> cmdImages;
        private HelperWindowCommand<FloatingToolWindow> cmdToolWindow;
        private HelperWindowCommand<NMTextWindow> cmdTextWindow;
        #endregion     Fields       ========================

        #region        Methods      ========================
        
        /// <summary>
        /// Replaces the popup's content with one control and sizes the popup to that control.
        /// </summary>
        private void SetupPopupControl(PopupContainerControl popup, Control ctrl)
        {
            popup.Controls.Clear();
            ctrl.Location = popup.ClientRectangle.Location;
            popup.ClientSize = ctrl.Size;
            popup.Controls.Add(ctrl);
        }
        #endregion     Methods      ========================

        #region        Events Handling ========================
        
        /// <summary>
        /// The popup shows a vertical 30×100 slider each time it opens. With a current map, its
        /// maximum is the deepest branch level under the root and its value is the map's current
        /// hide level. Without a map, the slider keeps its defaults.
        /// </summary>
        private void buttonDetail_PopupContainerLoad(object sender, EventArgs e)
        {
            ThinTrackBar track = new ThinTrackBar();
            track.Vertical = true;
            track.Size = new Size(30, 100);
            track.ValueChanged += new EventHandler(HDetailLevelChanged);
            track.BackColor = Color.White;
            SetupPopupControl((sender as ButtonItem).PopupContainerControl, track);

            NMMap map = CurrentMap;
            if (map != null)
            {
                track.Maximum = map.Root().GetMaximumBranchLevel();
                track.Value = map.BranchHideLevel();
            }
        }

        /// <summary>
        /// Sends each slider position to the current map as its branch hide level, with committing
        /// turned on.
        /// </summary>
        private void HDetailLevelChanged(object sender, EventArgs e)
        {
            NMMap map = CurrentMap;
            if (map != null)
            {
                ThinTrackBar track = (ThinTrackBar)sender;
                int value = track.Value;
                map.PublicSetBranchHideLevelCommitting(value, true);
            }
        }

        /// <summary>
        /// Switches every view to a single-use zoom-in mode through the ViewMode and
        /// ViewModeLifetime setters. It does nothing without a current view.
        /// </summary>
        private void buttonZoomMode_Click(object sender, EventArgs e)
        {
            NovaView view = CurrentView;
            if (view == null)
                return;
            ViewMode = NovaView.ViewMode.ZoomingIn;
            ViewModeLifetime = NovaView.ViewModeLifetime.Single;
        }
        #endregion     Events Handling ========================

        #endregion     Panels       ========================


        #region        Document Drawing  ========================
		#region        Fields       ========================
		/// <summary>
		/// Created only when their status-bar containers load, so they are null before that. Every
		/// use checks for null.
		/// </summary>
		private BoundedTextBox textZoom = null, textScale = null;
        #endregion     Fields       ========================

        /// <summary>
        /// Accepts whole percentages from 10 to 500 and never an empty value. The width is measured
        /// for the text "-500", so the widest value fits. The box is filled from the current map at
        /// once.
        /// </summary>
        private void containerZoomText_ContainerLoadControl(object sender, EventArgs e)
        {
            textZoom = new BoundedTextBox();
            textZoom.Minimum = 10;
            textZoom.Maximum = 500;
            textZoom.AcceptNull = false;
            textZoom.Width = TextRenderer.MeasureText("-500", textZoom.Font).Width;
            textZoom.ValueChanged += new EventHandler(HTextZoomValueChanged);
            ControlContainerItem item = (sender as ControlContainerItem);
            item.Control = textZoom;
            UpdateScaleAndZoom();
        }
        
        private void containerScaleText_ContainerLoadControl(object sender, EventArgs e)
        {
            textScale = new BoundedTextBox();
            textScale.Minimum = 10;
            textScale.Maximum = 500;
            textScale.AcceptNull = false;
            textScale.Width = TextRenderer.MeasureText("-500", textScale.Font).Width;
            textScale.ValueChanged += new EventHandler(HTextScaleValueChanged);
            ControlContainerItem item = (sender as ControlContainerItem);
            item.Control = textScale;
            UpdateScaleAndZoom();
        }

        /// <summary>
        /// Ignored while UpdateScaleAndZoom is writing the value. Otherwise the typed percentage
        /// becomes the current map's zoom, and NMRunLoop.Loop is then called.
        /// </summary>
        private void HTextZoomValueChanged(object sender, EventArgs e)
        {
            if (_ignoreChange)
                return;
            NMMap map = CurrentMap;
            if (map == null)
                return;
            decimal? num = textZoom.Value;
            if (!num.HasValue)
                return;
            float f = (float)num.Value;
            map.SetZoomAmount(f);
            NMRunLoop.Loop();
        }

        /// <summary>
        /// Scale version of the zoom handler, using the same guards.
        /// </summary>
        private void HTextScaleValueChanged(object sender, EventArgs e)
        {
            if (_ignoreChange)
                return;
            NMMap map = CurrentMap;
            if (map == null)
                return;
            decimal? num = textScale.Value;
            if (!num.HasValue)
                return;
            float f = (float)num.Value;
            map.SetScaleAmount(f);
            NMRunLoop.Loop();
        }

        /// <summary>
        /// Zooms the current view so its content fits the window.
        /// </summary>
        private void buttonDropZoom_FitAction(object sender, EventArgs e)
        {
            NovaView view = CurrentView;
            if (view == null) return;
            view.ZoomToBounds();
        }
        
        /// <summary>
        /// Scales the current view to the page, then runs NMRunLoop.Loop.
        /// </summary>
        private void buttonDropScale_FitAction(object sender, EventArgs e)
        {
            NovaView view = CurrentView;
            if (view == null) return;
            view.ScaleToPage();
            NMRunLoop.Loop();
        }
        
        /// <summary>
        /// Applies the percentage picked in the zoom drop-down to the current map.
        /// </summary>
        private void buttonDropZoom_SelectedScaleChanged(object sender, EventArgs e)
        {
            NMMap map = CurrentMap;
            if (map == null)
                return;
            map.SetZoomAmount(buttonDropZoom.SelectedScale);
            NMRunLoop.Loop();
        }

        private void buttonDropScale_SelectedScaleChanged(object sender, EventArgs e)
        {
            NMMap map = CurrentMap;
            if (map == null)
                return;
            map.SetScaleAmount(buttonDropScale.SelectedScale);
        }

        /// <summary>
        /// With no map, all zoom controls are disabled and the boxes show 100. Otherwise they show
        /// the map's values, falling back to the document's value when the map's is zero or less.
        /// For example, a map zoom of 0 with a document zoom of 150 shows 150. The flag is reset in
        /// finally.
        /// </summary>
        private void UpdateScaleAndZoom()
        {
            _ignoreChange = true;
            try
            {
                NMMap map = CurrentMap;
                if (map == null)
                {
                    buttonZoomMode.Enabled = false;
                    buttonDetail.Enabled = false;
                    buttonDropScale.Enabled = false;
                    buttonDropZoom.Enabled = false;

                    if (textScale != null)
                    {
                        textScale.Enabled = false;
                        textScale.Value = 100;
                    }
                    if (textZoom != null)
                    {
                        textZoom.Enabled = false;
                        textZoom.Value = 100;
                    }
                }
                else
                {
                    buttonZoomMode.Enabled = true;
                    buttonDetail.Enabled = true;
                    buttonDropScale.Enabled = true;
                    buttonDropZoom.Enabled = true;

                    if (textScale != null)
                    {
                        textScale.Enabled = true;

                        float scale = map.ScaleAmount();
                        if (scale <= 0) scale = map.Document().ScaleAmount();
                        textScale.Value = (decimal)scale;
                    }

                    if (textZoom != null)
                    {
                        textZoom.Enabled = true;

                        float zoom = map.ZoomAmount();
                        if (zoom <= 0) zoom = map.Document().ZoomAmount();
                        textZoom.Value = (decimal)zoom;
                    }
                }
            }
            finally { _ignoreChange = false; }
        }
        #endregion     Document Drawing  ========================

        #region        Tools        ========================


        #region        Key Handling ========================
        /// <summary>
        /// Ctrl+Tab and Ctrl+Shift+Tab cycle through maps before AppShortcut sees the key. Whatever
        /// neither handles goes to the base form.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == (Keys.Tab | Keys.Control))
            {
                SelectNextMap();
                return true;
            }
            else if (keyData == (Keys.Tab | Keys.Shift | Keys.Control))
            {
                SelectPreviousMap();
                return true;
            }
            else if (AppShortcut.HandleKey(this, keyData))
                return true;

            return base.ProcessDialogKey(keyData);
        }
        #endregion     Key Handling ========================


        #region        Tabs         ========================
		#region        Methods      ========================

		#region        Generic      ========================
		/// <summary>
		/// Returns the document bar that holds the focus, else the first document bar. When there
		/// is none, it creates one, registers it and docks it as a document bar.
		/// </summary>
		private Bar GetActiveDocumentBar()
        {
            Bar backupBar = null;
            foreach (Bar bar in dotNetBarManager1.Bars)
            {
                if (bar.DockSide == eDockSide.Document)
                {
                    if (bar.ContainsFocus)
                        return bar;
                    else if (backupBar == null)
                        backupBar = bar;
                }
            }
            if (backupBar == null)
            {
                backupBar = BarUtilities.CreateDocumentBar();
                dotNetBarManager1.Bars.Add(backupBar);
                backupBar.DockSide = eDockSide.Document;
            }
            return backupBar;
        }

        /// <summary>
        /// Lazily yields the view of every map tab, bar by bar. Each tab must hold a
        /// PanelDockContainer with the NovaView as its first control, as AddMapTab builds them.
        /// </summary>
        public IEnumerable<NovaView> Views
        {
            get
            {
                foreach (Bar bar in dotNetBarManager1.Bars)
                {
                    if (bar.DockSide == eDockSide.Document)
                    {
                        foreach (DockContainerItem container in bar.Items)
                        {
                            PanelDockContainer panel = (PanelDockContainer)container.Control;
                            NovaView view = (NovaView)panel.Controls[0];
                            yield return view;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts map tabs over all document bars. The tab-closing handler uses it to find the last
        /// tab.
        /// </summary>
        private int CountTabs
        {
            get
            {
                int count = 0;
                foreach (Bar bar in dotNetBarManager1.Bars)
                {
                    if (bar.DockSide == eDockSide.Document)
                    {
                        foreach (DockContainerItem container in bar.Items)
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }
        #endregion     Generic      ========================

        #region        Creating Destroying  ========================

        /// <summary>
        /// Builds a view, its container and its tab, adds them to the bar, loads the map and makes
        /// the new view current. Null arguments throw before any flag is set.
        /// </summary>
        private void AddMapTab(Bar bar, NMMap map)
        {
            if (bar == null) throw new ArgumentNullException("bar");
            if (map == null) throw new ArgumentNullException("map");

            // Keeps NUpdateMapTabsNotification away while the tab is half built. The finally block
            // resets it even if building fails.
            creatingTab = true;
            try
            {

                bar.LayoutType = eLayoutType.DockContainer;


                NovaView view = new NovaView();
                view.BackColor = SystemColors.AppWorkspace;
                view.ReadOnly = false;
                view.Selectable = true;
                view.Dock = DockStyle.Fill;
                view.GotFocus += new EventHandler(OnViewGotFocus);

                view.ContexMenuEvent += new EventHandler<ContextMenuEventArgs>(view_ContexMenuEvent);
                view.IsEditingChanged += new EventHandler(view_IsEditingChanged);
                // A new view copies the current view's mode, mode lifetime and rapid fire. With no
                // current view, the getters give NONE, PERSISTENT and false.
                view.Mode = ViewMode;
                view.ModeLifeTime = ViewModeLifetime;
                view.ModeChanged += new EventHandler(view_ModeChanged);
                view.ModeLifeTimeChanged += new EventHandler(view_ModeLifeTimeChanged);
                view.RapidFire = RapidFireMode;
                view.RapidFireChanged += new EventHandler<GenericEventArgs<bool>>(view_RapidFireChanged);
                view.SelectionChanged += delegate(object o, EventArgs e) { OnSelectionChanged(); };
                
                PanelDockContainer c = new PanelDockContainer();
                c.Dock = DockStyle.Fill;
                c.Controls.Add(view);

                DockContainerItem dock = new DockContainerItem("view");
                // The tab caption is the map's name with ampersands doubled.
                dock.Text = GetTabName(NMHelper.GetMapName(map));
                dock.Control = c;

                // When dirtyTitle is set, this view clears it and renames its own tab from its
                // current map name.
                view.Paint += delegate(Object sender, PaintEventArgs e) {
                    if (!dirtyTitle)
                        return;
                    dirtyTitle = false;
                    var doc = view.Document;
                    String title = doc == null ? "" : NMHelper.GetMapName(doc);
                    dock.Text = GetTabName(title);
                };

                bar.Items.Add(dock);

                if (!bar.Visible)
                    bar.Visible = true;

                bar.RecalcLayout();
                // Selects the new tab in its bar before the view is loaded.
                bar.SelectedDockTab = bar.Items.IndexOf(dock);


                // The map is loaded after the view sits in the bar, then centered on its root and
                // focused.
                view.Document = map;
                view.CenterRoot();
                view.FocusAppropriately();

                // Focusing the view can already make it current through OnViewGotFocus. Clearing
                // CurrentView first makes the setter run its full sequence for the new view: map
                // number, events and status refresh.
                CurrentView = null;
                CurrentView = view;
            }
            finally
            {
                creatingTab = false;
            }
        }

        /// <summary>
        /// Raises the form's event only for the current view, then copies the view's value to all
        /// views. For the current view, the value already matches, so the setter raises nothing a
        /// second time.
        /// </summary>
        void view_RapidFireChanged(object sender, GenericEventArgs<bool> e)
        {
            if (sender is NovaView)
            {
                NovaView v = sender as NovaView;
                if (v == CurrentView)
                    OnRapidFireModeChanged();
                RapidFireMode = v.RapidFire;
            }
        }

        /// <summary>
        /// Same pattern as view_RapidFireChanged, for the mode lifetime.
        /// </summary>
        void view_ModeLifeTimeChanged(object sender, EventArgs e)
        {
            if (sender is NovaView)
            {
                NovaView v = sender as NovaView;
                if (v == CurrentView)
                    OnViewModeLifetimeChanged();
                ViewModeLifetime = v.ModeLifeTime;
            }
        }

        /// <summary>
        /// Same pattern as view_RapidFireChanged, for the view mode.
        /// </summary>
        void view_ModeChanged(object sender, EventArgs e)
        {
            if (sender is NovaView)
            {
                NovaView v = sender as NovaView;
                if (v == CurrentView)
                    OnViewModeChanged();
                ViewMode = v.Mode;
            }
        }

        /// <summary>
        /// Whichever map view gets focus becomes the current view.
        /// </summary>
        void OnViewGotFocus(object sender, EventArgs e)
        {
            CurrentView = (NovaView)sender;
        }

        /// <summary>
        /// Returns the tab showing the given map, or null when no document bar has one.
        /// </summary>
        private DockContainerItem GetDockItem(NMMap map)
        {
            foreach (Bar bar in dotNetBarManager1.Bars)
            {
                if (bar.DockSide == eDockSide.Document)
                {
                    foreach (DockContainerItem item in bar.Items)
                    {
                        PanelDockContainer panel = (PanelDockContainer)item.Control;
                        NovaView view = (NovaView)panel.Controls[0];
                        if (map == view.Document)
                            return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A new list of all map tabs. NUpdateMapTabsNotification uses it to map views to tabs.
        /// </summary>
        private List<DockContainerItem> ViewDockContainers
        {
            get
            {
                List<DockContainerItem> l = new List<DockContainerItem>();
                foreach (Bar bar in dotNetBarManager1.Bars)
                {
                    if (bar.DockSide == eDockSide.Document)
                    {
                        foreach (DockContainerItem container in bar.Items)
                        {
                            l.Add(container);
                        }
                    }
                }
                return l;
            }
        }
        #endregion     Creating Destroying  ========================

        #region        Events Handling ========================
        /// <summary>
        /// Set up each time a bar docks. Unhooking before hooking keeps the right-click handler
        /// from being attached twice. Close buttons go on each tab's left, the shared close button
        /// is hidden, and the selected tab is drawn in bold.
        /// </summary>
        private void dotNetBarManager1_BarDock(object sender, EventArgs e)
        {
            foreach (Control c in ((Bar)sender).Controls)
            {
                if (c is TabStrip)
                {
                    TabStrip ts = (TabStrip)c;
                    ts.MouseDown -= new MouseEventHandler(ts_MouseDown);
                    ts.MouseDown += new MouseEventHandler(ts_MouseDown);
                    ts.CloseButtonOnTabsVisible = true;
                    ts.CloseButtonPosition = eTabCloseButtonPosition.Left;
                    ts.CloseButtonVisible = false;
                    ts.SelectedTabFont = new Font(ts.Font, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// A right-click on a tab opens the tab menu at the cursor. A right-click on empty strip
        /// space opens nothing.
        /// </summary>
        private void ts_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && sender is TabStrip)
            {
                TabStrip ts3 = sender as TabStrip;
                TabItem item = ts3.HitTest(e.X, e.Y);
                if (item != null)
                {
                    Point p = ts3.PointToScreen(e.Location);
                    buttonItemTabMenu.Popup(p);
                }
            }
        }

        private void dotNetBarManager1_DockTabChange(object sender, DockTabChangeEventArgs e)
        {
        }

        /// <summary>
        /// Tabs closed from code always go, and a bar losing its last item is removed. When the
        /// user closes the only tab, the whole document is closed instead. Any other user close
        /// asks first, then deletes the map from the document and disposes its view. This handler
        /// always cancels the user close, so it never removes the tab item itself.
        /// </summary>
        private void dotNetBarManager1_DockTabClosing(object sender, DockTabClosingEventArgs e)
        {
            if (Document == null)
                return;

            if (e.Source == eEventSource.Code)
            {
                e.RemoveDockTab = true;
                Bar bar = dotNetBarManager1.GetItemBar(e.DockContainerItem);
                if (bar != null)
                {
                    if (bar.Items == null || bar.Items.Count == 1)
                        dotNetBarManager1.Bars.Remove(bar);
                }
                return;
            }

            if (CountTabs == 1)
            {
                RequestCloseDocument();
                e.Cancel = true;
                return;
            }

            PanelDockContainer c = (PanelDockContainer)e.DockContainerItem.Control;
            NovaView view = (NovaView)c.Controls[0];

            NMMap map = view.Document;

            if (RequestCloseMindMap(map))
            {
                Document.PublicDeleteMapAtIndex((int)Document.Maps().IndexOfObjectIdenticalTo(map));
                view.Dispose();
            }
            e.Cancel = true;
        }
        #endregion     Events Handling ========================

        #endregion     Methods      ========================
        #endregion     Tabs         ========================

		#endregion     Tools        ========================


		#region        Helper Script  ========================
		/// <summary>
		/// Shows an information box and returns false when no network interface is up. Every online
		/// command checks this first.
		/// </summary>
		private bool IsNetworkConnectionAvailable()
		{
			if (!NetworkInterface.GetIsNetworkAvailable())
			{
				MessageBoxEx.Show(MsgStr.NoNetworkConnectionAvailable, MsgStr.problem, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
			}
            return true;
		}
		#endregion     Helper Script  ========================

		#region        Generic Toolbar  ========================

		#region        Methods      ========================
		/// <summary>
		/// Can be called from any thread. Off the UI thread, the update is posted with BeginInvoke.
		/// Null shows as empty, and a disposed form is left alone. The one-minute timer created on
		/// first use clears the text when it ticks.
		/// </summary>
		public void SetStatus(string text)
        {
            if (IsDisposed)
                return;
            if (text == null)
                text = "";
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    labelStatus.Text = text;

                    if (_timerStatusText == null)
                    {
                        _timerStatusText = new System.Windows.Forms.Timer();
                        _timerStatusText.Interval = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                        _timerStatusText.Tick += new EventHandler(_timerStatusText_Tick);
                    }
                    _timerStatusText.Enabled = true;
                }));
                return;
            }

            labelStatus.Text = text;

            if(_timerStatusText == null)
            {
                _timerStatusText = new System.Windows.Forms.Timer();
                _timerStatusText.Interval = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                _timerStatusText.Tick += new EventHandler(_timerStatusText_Tick);
            }
            _timerStatusText.Enabled = true;
        }
        #endregion     Methods      ========================

        #region        Events Handling ========================
        /// <summary>
        /// Created on the first status message. Its tick clears the label and disables the timer
        /// until the next message.
        /// </summary>
        private System.Windows.Forms.Timer _timerStatusText = null;
        void _timerStatusText_Tick(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            _timerStatusText.Enabled = false;
        }

        #region        Popup        ========================
        /// <summary>
        /// Both menus are created on the first context-menu request and reused after that.
        /// </summary>
        private SyvoRa.Panels.BranchContextMenu _branchContextMenu;
        private SyvoRa.Panels.CanvasContextMenu _canvasContextMenu;
		/// <summary>
		/// Where the last context menu was opened, in the view's client coordinates and rounded to
		/// whole pixels. Menu commands read it through the property below.
		/// </summary>
		private Point _lastContextMenuShownClientLocation = Point.Empty;

        public Point LastContextMenuShownClientLocation
        {
            get { return _lastContextMenuShownClientLocation; }
        }

        /// <summary>
        /// The canvas menu is the default. From the keyboard, the branch menu is used when any
        /// branch is selected. From the mouse, a graphic under the pointer is selected if it is not
        /// already, and the branch menu is used. A view with no map shows nothing.
        /// </summary>
        void view_ContexMenuEvent(object sender, ContextMenuEventArgs e)
        {
            if (_branchContextMenu == null)
                _branchContextMenu = new BranchContextMenu(this);
            if (_canvasContextMenu == null)
                _canvasContextMenu = new CanvasContextMenu(this);
            
            NovaView v = sender as NovaView;
            NMMap map = v.Document;

            if (map != null)
            {
                SyvoRa.Panels.ContextMenuBase cm = _canvasContextMenu;
                switch (e.Reason)
                {
                    case ContextMenuReason.Keyboard:
                        if (map.SelectedBranches().Count() > 0)
                            cm = _branchContextMenu;
                        break;
                    case ContextMenuReason.Mouse:
                        NMGraphic graphic = map.GraphicUnderPointIgnoringBranch(v.ToClient(e.ControlLocation), null);
                        if (graphic != null)
                        {
                            if (!map.SelectedGraphics().ContainsObject(graphic))
                                v.Select(graphic);
                            cm = _branchContextMenu;
                        }
                        break;
                }
				_lastContextMenuShownClientLocation = Point.Round(v.ToClient(e.ControlLocation));
                ShowContextMenu(cm, e.ScreenLocation);
            }
        }
        
        /// <summary>
        /// One popup control is shared by both menus. Its content is replaced and it is sized to
        /// the menu, and the menu refreshes its items before the popup appears.
        /// </summary>
        private void ShowContextMenu(SyvoRa.Panels.ContextMenuBase menuControl, Point screenLocation)
        {
            if (_contextMenuPopup == null)
            {
                _contextMenuPopup = new PopupControl();
                _contextMenuPopup.PopupSide = PopupSide.Topleft;
                _contextMenuPopup.AnimationDirection = AnimationDirection.Skidingup;
            }
			_contextMenuPopup.Size = menuControl.Size;
            _contextMenuPopup.Controls.Clear();
            _contextMenuPopup.Controls.Add(menuControl);

            menuControl.UpdateUI();

            _contextMenuPopup.Popup(this, screenLocation);
        }

        private PopupControl _contextMenuPopup = null;
        #endregion     Popup        ========================

        /// <summary>
        /// Rebuilds the target list each time the tab menu opens. Every other form with a document
        /// becomes an item; if it has a current map, its tooltip lists each map's root text as "1.
        /// name" and shows a 220×220 thumbnail of that current map. The item that opens a file is
        /// added last.
        /// </summary>
        private void buttonItemTabMenu_PopupShowing(object sender, EventArgs e)
        {
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                buttonItemCopyMapToExistingDocument.SubItems.Clear();
                foreach (DocumentForm f in Program.GetForms())
                {
                    if (f != this && f.Document != null)
                    {
                        ButtonItem bt = new ButtonItem();
                        bt.Text = f.Title;
                        bt.Tag = f;
						bt.Click += new EventHandler(item_Click);
                        if (f.CurrentMap != null)
                        {
                            StringBuilder b = new StringBuilder();
                            b.AppendLine("Maps: ");
                            b.AppendLine();
                            for (uint i = 0; i < f.Document.Maps().Count(); i++)
                            {
                                NMMap map = (NMMap)f.Document.Maps().ObjectAtIndex(i);
								if (map != null)
                                    b.AppendFormat("\n{0}. {1}", i + 1, map.Root().EnclosedTextArea().Text().String().ToString());
                            }
                            Bitmap image = new Bitmap(220, 220);
                            using (Graphics g = Graphics.FromImage(image))
                            {
                                g.SmoothingMode = SmoothingMode.AntiAlias;
                                MineTro.Utils.Drawing.Image.DrawSizedImage(g, Map2Image.ToBitmap(f.CurrentMap), new Rectangle(0, 0, image.Width, image.Height), PictureBoxSizeMode.Zoom);
                            }

                            ToolTipManager.Shared.SetToolTip(bt, new SuperTooltipInfo(f.Title, "", b.ToString(), image, null, ToolTipManager.Shared.ToolTip.DefaultTooltipSettings.Color));
                        }
                        buttonItemCopyMapToExistingDocument.SubItems.Add(bt);
                    }
                }
                buttonItemCopyMapToExistingDocument.SubItems.Add(buttonItemCopyMapToExistingDocumentOther);
            }
            finally { this.Cursor = cursor; }
        }

		/// <summary>
		/// Copies this form's current map into the document of the form chosen in the tab menu.
		/// </summary>
		void item_Click(object sender, EventArgs e)
        {
			if (sender is ButtonItem)
            {
				ButtonItem bt = sender as ButtonItem;
				if (bt.Tag != null && bt.Tag is DocumentForm)
                {
					DocumentForm f = bt.Tag as DocumentForm;
					if (CurrentMap != null && f.Document != null)
						CurrentMap.PublicCopyMapToDocument(f.Document);
                }
            }
        }

        /// <summary>
        /// A file is opened, and the map is copied only when the document landed in another form.
        /// If this form held the default document, OpenDocumentInternal replaces it here and
        /// returns this form, so nothing is copied.
        /// </summary>
        private void buttonItemCopyMapToExistingDocumentOther_Click(object sender, EventArgs e)
        {
            DocumentForm f = OpenDocumentInternal();
            if (f != null && f != this && CurrentMap != null && f.Document != null)
                CurrentMap.PublicCopyMapToDocument(f.Document);
        }
		#endregion     Events Handling ========================

		#endregion     Generic Toolbar  ========================


		#region        View modes   ========================

		#region        Events       ========================
		public event EventHandler ViewModeChanged;
		public event EventHandler ViewModeLifetimeChanged;
		#endregion     Events       ========================

		#region        Methods      ========================
		protected virtual void OnViewModeChanged()
        {
            if (ViewModeChanged != null)
                ViewModeChanged(this, EventArgs.Empty);
        }

        protected virtual void OnViewModeLifetimeChanged()
        {
            if (ViewModeLifetimeChanged != null)
                ViewModeLifetimeChanged(this, EventArgs.Empty);
        }
        #endregion     Methods      ========================

        #region        Properties   ========================
        /// <summary>
        /// The mode lives only in the views. The getter reads the current view, and the setter
        /// raises the event before writing the value to every view. With no tab open, the value is
        /// not kept.
        /// </summary>
        public NovaView.ViewMode ViewMode
        {
            get
            {
                return (CurrentView == null ? NovaView.ViewMode.NONE
                    : CurrentView.Mode);
            }
            set
            {
                if (ViewMode != value) OnViewModeChanged();
                foreach (NovaView view in Views)
                    view.Mode = value;
            }
        }

        /// <summary>
        /// Same scheme as ViewMode, for the mode lifetime.
        /// </summary>
        public NovaView.ViewModeLifetime ViewModeLifetime
        {
            get
            {
                return (CurrentView == null ? NovaView.ViewModeLifetime.PERSISTENT
                    : CurrentView.ModeLifeTime);
            }
            set
            {
                if (ViewModeLifetime != value) OnViewModeLifetimeChanged();
                foreach (NovaView view in Views)
                    view.ModeLifeTime = value;
            }
        }
        #endregion     Properties   ========================

		#endregion     View modes   ========================


		#region        Other        ========================

		#region        Fields       ========================
		/// <summary>
		/// Window state before full screen. FullscreenMode restores it last, after the bounds.
		/// </summary>
		private FormWindowState _lastWindowState = FormWindowState.Normal;
        private bool _fullScreenMode = false;
		#endregion     Fields       ========================

		#region        Events       ========================

		#region        Public       ========================
		public event EventHandler FullscreenModeChanged;
		#endregion     Public       ========================

		#endregion     Events       ========================

		#region        Event Handling ========================
		/// <summary>
		/// When the outline window starts editing, the map view stops its own editing.
		/// view_IsEditingChanged handles the other direction.
		/// </summary>
		void DocumentForm2_EditingStarted(object sender, EventArgs e)
        {
            if (CurrentView != null)
                CurrentView.StopEditing();
        }
		#endregion     Event Handling ========================

		#region        Properties   ========================

		#region        Public       ========================
		/// <summary>
		/// Setting the current value does nothing. Any real change raises FullscreenModeChanged
		/// after the window is set up.
		/// </summary>
		public bool FullscreenMode
        {
            get { return _fullScreenMode; }
            set
            {
                if (_fullScreenMode == value)
                    return;
                _fullScreenMode = value;
                if (value)
                {
                    // The window covers its screen without a border and the ribbon shrinks to its
                    // tabs; the previous state comes back when the mode ends.
                    _lastWindowState = WindowState;
                    _lastBounds = Bounds;
                    _ribbonControlHeight = ribbonControl1.Height;
                    WindowState = FormWindowState.Normal;
                    FormBorderStyle = FormBorderStyle.None;
                    Bounds = Screen.FromControl(this).Bounds;
                    ribbonControl1.Height = ribbonControl1.RibbonStrip.Height;
                }
                else
                {
                    // The ribbon gets its height back before the border makes the window anew,
                    // so its panel is not rebuilt squeezed to nothing.
                    ribbonControl1.Height = _ribbonControlHeight;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    Bounds = _lastBounds;
                    WindowState = _lastWindowState;
                }
                if (FullscreenModeChanged != null)
                    FullscreenModeChanged(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Each helper window command is created on first access and bound to this form. The
		/// properties below follow the same pattern.
		/// </summary>
		public SyvoRa.Panels.HelperWindowCommand<SyvoRa.Windows.Navigator> NavigatorWindow
        {
            get
            {
                if (cmdNavigator == null)
                    cmdNavigator = new HelperWindowCommand<Windows.Navigator>(this);
                return cmdNavigator;
            }
        }

        public SyvoRa.Panels.HelperWindowCommand<SyvoRa.Windows.OutlineWindow> OutlineWindow
        {
            get
            {
                if (cmdOutline == null)
                    cmdOutline = new HelperWindowCommand<OutlineWindow>(this);
                return cmdOutline;
            }
        }

        public SyvoRa.Panels.HelperWindowCommand<SyvoRa.Windows.ImagesWindow> ImagesWindow
        {
            get
            {
                if (cmdImages == null)
                    cmdImages = new HelperWindowCommand<ImagesWindow>(this);
                return cmdImages;
            }
        }

        public SyvoRa.Panels.HelperWindowCommand<SyvoRa.Panels.FloatingToolWindow> ToolWindow
        {
            get
            {
                if (cmdToolWindow == null)
                    cmdToolWindow = new HelperWindowCommand<FloatingToolWindow>(this);
                return cmdToolWindow;
            }
        }

        public SyvoRa.Panels.HelperWindowCommand<SyvoRa.Windows.NMTextWindow> TextWindow
        {
            get
            {
                if (cmdTextWindow == null)
                    cmdTextWindow = new HelperWindowCommand<NMTextWindow>(this);
                return cmdTextWindow;
            }
        }
		#endregion     Public       ========================

		#region        Protected    ========================
		#endregion     Protected    ========================

		#region        Private      ========================
		#endregion     Private      ========================

		#region        Event Handling ========================
		#endregion     Event Handling ========================

		#endregion     Properties   ========================

		#endregion     Other        ========================

		#region        Rapid Fire   ========================
		#region        Interface    ========================
		/// <summary>
		/// Toggles rapid fire. The setter copies the value to every view and updates the button's
		/// check mark.
		/// </summary>
		private void buttonItemRapidFire_Click(object sender, EventArgs e)
        {
            RapidFireMode = !RapidFireMode;
        }

        /// <summary>
        /// The value is read from the current view, and is false with no tab. The setter raises the
        /// event only when the value differs from the current view's, then writes it to all views.
        /// </summary>
        public bool RapidFireMode
        {
            get
            {
                if (CurrentView == null)
                    return false;
                return CurrentView.RapidFire;
            }
            set
            {
                if (RapidFireMode != value)
                    OnRapidFireModeChanged();
                foreach (NovaView view in Views)
                    view.RapidFire = value;
                buttonItemRapidFire.Checked = value;
            }
        }

        public event EventHandler RapidFireModeChanged;

        protected virtual void OnRapidFireModeChanged()
        {
            if (RapidFireModeChanged != null)
                RapidFireModeChanged(this, EventArgs.Empty);
        }
		#endregion     Interface    ========================

		#endregion     Rapid Fire   ========================

		#region        Tutor        ========================
		#region        Events       ========================
		public event EventHandler<GenericEventArgs<bool>> TutorWindowVisibleChanged;
		#endregion     Events       ========================

		#region        Private      ========================
		/// <summary>
		/// One tutor window is shared by all forms. Each form tracks with its own flag whether it
		/// has hooked that window's events. When a form recreates the window, only that form's flag
		/// is reset.
		/// </summary>
		static TutorWindow _tutor = null;
        private bool _tutorInitialized = false;
        #endregion     Private      ========================

        #region        Public       ========================

        #region        Methods      ========================
        #endregion     Methods      ========================

        #region        Properties   ========================
        /// <summary>
        /// The getter may create a new, hidden tutor window, so reading it has side effects.
        /// </summary>
        public bool TutorWindowVisible
        {
            get
            {
                if ((_tutor == null) || (_tutor.IsDisposed))
                {
                    _tutor = new TutorWindow();
                    _tutorInitialized = false;
                }
                if (!_tutorInitialized)
                {
                    _tutor.VisibleChanged += _tutorWindow_VisibleChanged;
                    _tutor.Disposed += _tutor_Disposed;
                    _tutorInitialized = true;
                }

                return _tutor.Visible;
            }
            set
            {
                if ((_tutor == null) || (_tutor.IsDisposed))
                {
                    _tutor = new TutorWindow();
                    _tutorInitialized = false;
                }
                if (!_tutorInitialized)
                {
                    _tutor.VisibleChanged += _tutorWindow_VisibleChanged;
                    _tutor.Disposed += _tutor_Disposed;
                    _tutorInitialized = true;
                }

                // Showing needs a network connection and a successful LoadData. A WebException
                // gives a message and leaves the window hidden. A minimized window is restored to
                // normal.
                if (value)
                {
                    if (IsNetworkConnectionAvailable())
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        try
                        {
                            _tutor.LoadData();
                        }
                        catch (System.Net.WebException)
                        {
                            MessageBoxEx.Show(MsgStr.NoNetworkConnectionAvailable, MsgStr.problem, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }
                        _tutor.Show();
                        if (_tutor.WindowState == FormWindowState.Minimized)
                            _tutor.WindowState = FormWindowState.Normal;
                    }
                }
                else if (_tutor.Visible)
                {
                    _tutor.Visible = false;
                }
            }
        }

        void _tutor_Disposed(object sender, EventArgs e)
        {
            OnTutorWindowVisibleChanged();
        }

        void _tutorWindow_VisibleChanged(object sender, EventArgs e)
        {
            OnTutorWindowVisibleChanged();
        }

        /// <summary>
        /// Passes the window's visibility to subscribers and sets the tutor button's check mark
        /// inside the same test.
        /// </summary>
        private void OnTutorWindowVisibleChanged()
        {
            if (TutorWindowVisibleChanged != null)
            {
                TutorWindowVisibleChanged(this, new GenericEventArgs<bool>(_tutor.Visible));
                buttonItemTutor.Checked = _tutor.Visible;
            }
        }
        /// <summary>
        /// Toggles the shared tutor window through the property.
        /// </summary>
        private void buttonItemTutor_Click(object sender, EventArgs e)
        {
            TutorWindowVisible = !TutorWindowVisible;
        }
        #endregion     Properties   ========================

        #endregion     Public       ========================


        #endregion     Tutor        ========================


        #region        Edit ========================
        /// <summary>
        /// Runs each time the Edit menu opens. Undo and redo follow the document's undo manager.
        /// Cut and copy follow CanCopy. Delete and the two select commands need at least one
        /// selected graphic. Each paste item asks the view about its own paste mode.
        /// </summary>
        private void buttonEditMenu_ExpandChange(object sender, EventArgs e)
        {
            buttonUndo.Enabled = this.Document == null ? false : this.Document.UndoManager().CanUndo();
            buttonRedo.Enabled = this.Document == null ? false : this.Document.UndoManager().CanRedo();

            NovaView view = this.CurrentView;

            var list = view == null ? null : view.GetSelectedGraphics();
            bool canCopy = view == null ? false : view.CanCopy();
            bool anySelected = list != null && list.Count > 0;

            buttonCut.Enabled = canCopy;
            buttonCopy.Enabled = canCopy;
            buttonDelete.Enabled = anySelected;

            buttonPaste.Enabled = view == null ? false : view.CanPaste(NovaView.PasteMode.NORMAL);
            buttonPasteAsAttachedGr.Enabled = view == null ? false : view.CanPaste(NovaView.PasteMode.ATTACHED_GRAPHICS);
            buttonPasteAsPlainText.Enabled = view == null ? false : view.CanPaste(NovaView.PasteMode.PLAIN_TEXT);

            buttonSelectAll.Enabled = view == null ? false : true;

            buttonSelectDescendants.Enabled = anySelected;
            buttonSelectSiblings.Enabled = anySelected;
        }
        /// <summary>
        /// This handler and the ones below pass the command to the current view or map, and do
        /// nothing when there is none.
        /// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Undo();
        }
        private void buttonRedo_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Redo();
        }
        private void buttonCut_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Cut();
        }
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Copy();
        }
        private void buttonPaste_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Paste();
        }
        private void buttonPasteAsPlainText_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Paste(NovaView.PasteMode.PLAIN_TEXT);
        }
        private void buttonPasteAsAttachedGr_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.Paste(NovaView.PasteMode.ATTACHED_GRAPHICS);
        }
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.DeleteSelection();
        }
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            CurrentView.SelectAll();
        }
        private void buttonSelectDescendants_Click(object sender, EventArgs e)
        {
            if (CurrentMap == null)
                return;
            CurrentMap.PublicSelectDescendants();
        }
        private void buttonSelectSiblings_Click(object sender, EventArgs e)
        {
            if (CurrentMap == null)
                return;
            CurrentMap.PublicSelectSiblings();
        }
        #endregion     Edit ========================

        #region        Copy ========================
        /// <summary>
        /// Copies the whole document, not only the current map, as RTF. The text includes the
        /// branch text and all attached RTF texts.
        /// </summary>
        private void buttonCopyMindMapAsRTF_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;
            if (Document == null) return;

            var tfs = TX_INCL.TX_INCL_TEXT | TX_INCL.ALL_RTF_ATTACHED_TEXTS;

            string rtf = RtfExports.ToRtf(Document, tfs);

            Clipboard.SetData(DataFormats.Rtf, rtf);
        }

        /// <summary>
        /// Copies a bitmap of the current map only to the clipboard.
        /// </summary>
        private void buttonCopyMindMapAsPNG_Click(object sender, EventArgs e)
        {
            if (CurrentView == null) return;

            NovaView view = CurrentView;
            if (view == null) return;

            NMMap map = view.Document;
            if (map == null) return;

            Bitmap image = Map2Image.ToBitmap(map);
            Clipboard.SetData(DataFormats.Bitmap, image);
        }
        #endregion     Copy ========================

        #region        Find ========================
        /// <summary>
        /// Both find commands use the one shared find dialog, so the search state is common to all
        /// forms.
        /// </summary>
        public void Find()
        {
            FindDialog.SharedDialog.PromptFind(false);
        }

        public void FindAgain()
        {
            FindDialog.SharedDialog.FindAgain();
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            Find();
        }

        private void buttonFindAgain_Click(object sender, EventArgs e)
        {
            FindAgain();
        }
        #endregion     Find ========================

        #region        Language ========================
		/// <summary>
		/// Clicking the language button opens or closes its submenu.
		/// </summary>
		private void buttonItemLanguage_Click(object sender, EventArgs e)
		{
            buttonItemLanguage.Expanded = !buttonItemLanguage.Expanded;
		}

		/// <summary>
		/// The Default item comes first, followed by a group with one item per available culture. A
		/// caption reads "Deutsch (German)" when the native and English names differ, otherwise
		/// just the native name. An item is checked when its two-letter code equals the stored
		/// selection.
		/// </summary>
		private void LoadLanguagesSubItems()
		{
            buttonItemLanguage.SubItems.Clear();
            var str = Common.SelectedLanguage;
			buttonItemDefaultLanguage.Checked = str == "Default";
			buttonItemLanguage.SubItems.Add(buttonItemDefaultLanguage);

            bool firstItem = true;
            ButtonItem item;
            foreach (var cul in LanguageManager.GetAvailableLanguages())
			{
                item = new ButtonItem();
                if (cul.NativeName != cul.EnglishName)
                    item.Text = string.Format("{0} ({1})", cul.NativeName, cul.EnglishName);
                else
				    item.Text = cul.NativeName;
                item.Tag = cul;
                item.Click += new EventHandler(languageItem_Click);
                item.Checked = cul.TwoLetterISOLanguageName == str;
				if (firstItem)
				{
					item.BeginGroup = true;
					firstItem = false;
				}
				buttonItemLanguage.SubItems.Add(item);
			}

        }

		/// <summary>
		/// The language is stored only if CanSwitchTo allows it. The submenu is rebuilt either way,
		/// so the check marks match the stored choice.
		/// </summary>
		void languageItem_Click(object sender, EventArgs e)
		{
			if (sender is ButtonItem && (sender as ButtonItem).Tag is System.Globalization.CultureInfo)
			{
				var cx = (sender as ButtonItem).Tag as System.Globalization.CultureInfo;
				if (CanSwitchTo(cx))
				{
					Common.SelectedLanguage = cx.Name;
				}
			}
			LoadLanguagesSubItems();
		}

        /// <summary>
        /// Allows a culture only when its script support is installed. Otherwise it shows a warning
        /// and refuses.
        /// </summary>
        private bool CanSwitchTo(System.Globalization.CultureInfo culture)
        {
            if (ScriptSettings.IsInstalled(culture))
                return true;
            MessageBoxEx.Show(MsgStr.WarningLanguageOSSupportNotInstalled, MsgStr.problem);
            return false;
        }

		/// <summary>
		/// Stores "Default" as the language, then rebuilds the submenu so only the Default item is
		/// checked.
		/// </summary>
		private void buttonItemDefaultLanguage_Click(object sender, EventArgs e)
		{
			Common.SelectedLanguage = "Default";
			LoadLanguagesSubItems();
		}
        #endregion     Language ========================

        #region        IUIContext ========================
        /// <summary>
        /// IUIContext members, used by the ribbon panels that were given this form as their Context
        /// in the constructor.
        /// </summary>
        public NMMap GetCurrentMap()
        {
            return CurrentMap;
        }

        public NMMapsDoc GetMapsDocument()
        {
            return Document;
        }

        /// <summary>
        /// Lets ribbon panels holding this form as an IUIContext check whether the form has been
        /// disposed.
        /// </summary>
        bool IUIContext.IsDisposed
        {
            get { return this.IsDisposed; }
        }
        #endregion     IUIContext ========================
    }
}
