namespace SyvoRa
{
    partial class DocumentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentForm));
			this.ribbonControl1 = new ZendeRel.DotNetBar.CustomRibbonControl();
			this.addRibbon1 = new SyvoRa.Panels.AddRibbon();
			this.mapRibbon1 = new SyvoRa.Panels.MapRibbon();
			this.branchRibbon1 = new SyvoRa.Panels.BranchRibbon();
			this.textRibbonPanel1 = new NRichEdit.TextRibbonPanel();
			this.ribbonBarRapidFire = new DevComponents.DotNetBar.RibbonBar();
			this.buttonItemRapidFire = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.toolsRibbon1 = new SyvoRa.Panels.ToolsRibbon();
			this.appearanceRibbon1 = new SyvoRa.Panels.AppearanceRibbon();
			this.graphicRibbon1 = new SyvoRa.Panels.GraphicRibbon();
			this.documentRibbon1 = new SyvoRa.Panels.DocumentRibbon();
			this.ribbonAdd = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonDocument = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonTabItemMap = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonTabItemBranch = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonGraphic = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonAppearance = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonTools = new DevComponents.DotNetBar.RibbonTabItem();
			this.ribbonText = new DevComponents.DotNetBar.RibbonTabItem();
			this.buttonAppMenu = new DevComponents.DotNetBar.Office2007StartButton();
			this.buttonNew = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonOpen = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonClose = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonSave = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonSaveAs = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonRecent = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.but____ = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItem8 = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonImportMindManagerXML = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonImportOmniOutline = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonImportOPML = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItem9 = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemExportToPDF = new DevComponents.DotNetBar.ButtonItem();
			this.buttonExportMindManager = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonExportScreenWriter = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonExportRTF = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonExportPNG = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonExportJPEG = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonLicense = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPurchase = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemSendFeedback = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemSendDefectReport = new DevComponents.DotNetBar.ButtonItem();
			this.buttonVisitMineTro = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPrintPreview = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPrint = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPreferences = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonExit = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonEditMenu = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonUndo = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonRedo = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonCut = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonCopy = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPaste = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPasteAsPlainText = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonPasteAsAttachedGr = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonDelete = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonSelectAll = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonSelectSiblings = new DevComponents.DotNetBar.ButtonItem();
			this.buttonSelectDescendants = new DevComponents.DotNetBar.ButtonItem();
			this.buttonFind = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonFindAgain = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItem37 = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonCopyMindMapAsRTF = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonCopyMindMapAsPNG = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemLanguage = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemDefaultLanguage = new DevComponents.DotNetBar.ButtonItem();
			this.buttonHelpMenu = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonAboutMineTro = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonCheckUpdate = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonMineTroWebSite = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemTutor = new DevComponents.DotNetBar.ButtonItem();
			this.buttonManual = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.barBottom = new DevComponents.DotNetBar.Bar();
			this.labelStatus = new DevComponents.DotNetBar.LabelItem();
			this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
			this.buttonZoomMode = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.containerZoomText = new DevComponents.DotNetBar.ControlContainerItem();
			this.buttonDropZoom = new MineTro.GUI.ScaleButtonItem();
			this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
			this.containerScaleText = new DevComponents.DotNetBar.ControlContainerItem();
			this.buttonDropScale = new MineTro.GUI.ScaleButtonItem();
			this.buttonDetail = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemBranchNotesWindow = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.buttonItemScreenwritingWindow = new ZendeRel.DotNetBar.NMPopupButtonItem();
			this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
			this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
			this.barBottomDockSite = new DevComponents.DotNetBar.DockSite();
			this.dockSite1 = new DevComponents.DotNetBar.DockSite();
			this.barLeftDockSite = new DevComponents.DotNetBar.DockSite();
			this.barRightDockSite = new DevComponents.DotNetBar.DockSite();
			this.dockSite5 = new DevComponents.DotNetBar.DockSite();
			this.dockSite2 = new DevComponents.DotNetBar.DockSite();
			this.dockSite3 = new DevComponents.DotNetBar.DockSite();
			this.dockSite4 = new DevComponents.DotNetBar.DockSite();
			this.barTopDockSite = new DevComponents.DotNetBar.DockSite();
			this.contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
			this.buttonItemTabMenu = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemCopyMapToExistingDocument = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemCopyMapToExistingDocumentOther = new DevComponents.DotNetBar.ButtonItem();
			this.ribbonControl1.SuspendLayout();
			this.textRibbonPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barBottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// ribbonControl1
			// 
			this.ribbonControl1.CanCustomize = false;
			this.ribbonControl1.CaptionVisible = true;
			this.ribbonControl1.Controls.Add(this.addRibbon1);
			this.ribbonControl1.Controls.Add(this.mapRibbon1);
			this.ribbonControl1.Controls.Add(this.branchRibbon1);
			this.ribbonControl1.Controls.Add(this.textRibbonPanel1);
			this.ribbonControl1.Controls.Add(this.toolsRibbon1);
			this.ribbonControl1.Controls.Add(this.appearanceRibbon1);
			this.ribbonControl1.Controls.Add(this.graphicRibbon1);
			this.ribbonControl1.Controls.Add(this.documentRibbon1);
			resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
			this.ribbonControl1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.ribbonAdd,
            this.ribbonDocument,
            this.ribbonTabItemMap,
            this.ribbonTabItemBranch,
            this.ribbonGraphic,
            this.ribbonAppearance,
            this.ribbonTools,
            this.ribbonText});
			this.ribbonControl1.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
			this.ribbonControl1.Name = "ribbonControl1";
			this.ribbonControl1.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonAppMenu,
            this.buttonEditMenu,
            this.buttonItemLanguage,
            this.buttonHelpMenu});
			this.ribbonControl1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.ribbonControl1.TabGroupHeight = 14;
			// 
			// addRibbon1
			// 
			resources.ApplyResources(this.addRibbon1, "addRibbon1");
			this.addRibbon1.CanvasColor = System.Drawing.SystemColors.Control;
			this.addRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.addRibbon1.Context = null;
			this.addRibbon1.Name = "addRibbon1";
			// 
			// mapRibbon1
			// 
			resources.ApplyResources(this.mapRibbon1, "mapRibbon1");
			this.mapRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.mapRibbon1.Context = null;
			this.mapRibbon1.Name = "mapRibbon1";
			// 
			// branchRibbon1
			// 
			resources.ApplyResources(this.branchRibbon1, "branchRibbon1");
			this.branchRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.branchRibbon1.Context = null;
			this.branchRibbon1.Name = "branchRibbon1";
			// 
			// textRibbonPanel1
			// 
			resources.ApplyResources(this.textRibbonPanel1, "textRibbonPanel1");
			this.textRibbonPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.textRibbonPanel1.Controls.Add(this.ribbonBarRapidFire);
			this.textRibbonPanel1.Name = "textRibbonPanel1";
			this.textRibbonPanel1.TextView = null;
			// 
			// ribbonBarRapidFire
			// 
			this.ribbonBarRapidFire.AutoOverflowEnabled = true;
			resources.ApplyResources(this.ribbonBarRapidFire, "ribbonBarRapidFire");
			this.ribbonBarRapidFire.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
			this.ribbonBarRapidFire.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemRapidFire});
			this.ribbonBarRapidFire.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.ribbonBarRapidFire.MinimumSize = new System.Drawing.Size(61, 65);
			this.ribbonBarRapidFire.Name = "ribbonBarRapidFire";
			this.ribbonBarRapidFire.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			// 
			// buttonItemRapidFire
			// 
			this.buttonItemRapidFire.Image = global::SyvoRa.UIImages.zapGreen;
			this.buttonItemRapidFire.ImagePaddingHorizontal = 12;
			this.buttonItemRapidFire.Name = "buttonItemRapidFire";
			this.buttonItemRapidFire.Click += new System.EventHandler(this.buttonItemRapidFire_Click);
			// 
			// toolsRibbon1
			// 
			resources.ApplyResources(this.toolsRibbon1, "toolsRibbon1");
			this.toolsRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.toolsRibbon1.Context = null;
			this.toolsRibbon1.Name = "toolsRibbon1";
			// 
			// appearanceRibbon1
			// 
			resources.ApplyResources(this.appearanceRibbon1, "appearanceRibbon1");
			this.appearanceRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.appearanceRibbon1.Context = null;
			this.appearanceRibbon1.Name = "appearanceRibbon1";
			// 
			// graphicRibbon1
			// 
			resources.ApplyResources(this.graphicRibbon1, "graphicRibbon1");
			this.graphicRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.graphicRibbon1.Context = null;
			this.graphicRibbon1.Name = "graphicRibbon1";
			// 
			// documentRibbon1
			// 
			resources.ApplyResources(this.documentRibbon1, "documentRibbon1");
			this.documentRibbon1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.documentRibbon1.Context = null;
			this.documentRibbon1.Name = "documentRibbon1";
			// 
			// ribbonAdd
			// 
			this.ribbonAdd.Checked = true;
			this.ribbonAdd.KeyTips = "A";
			this.ribbonAdd.Name = "ribbonAdd";
			this.ribbonAdd.Panel = this.addRibbon1;
			resources.ApplyResources(this.ribbonAdd, "ribbonAdd");
			// 
			// ribbonDocument
			// 
			this.ribbonDocument.KeyTips = "D";
			this.ribbonDocument.Name = "ribbonDocument";
			this.ribbonDocument.Panel = this.documentRibbon1;
			resources.ApplyResources(this.ribbonDocument, "ribbonDocument");
			// 
			// ribbonTabItemMap
			// 
			this.ribbonTabItemMap.KeyTips = "M";
			this.ribbonTabItemMap.Name = "ribbonTabItemMap";
			this.ribbonTabItemMap.Panel = this.mapRibbon1;
			resources.ApplyResources(this.ribbonTabItemMap, "ribbonTabItemMap");
			// 
			// ribbonTabItemBranch
			// 
			this.ribbonTabItemBranch.KeyTips = "B";
			this.ribbonTabItemBranch.Name = "ribbonTabItemBranch";
			this.ribbonTabItemBranch.Panel = this.branchRibbon1;
			resources.ApplyResources(this.ribbonTabItemBranch, "ribbonTabItemBranch");
			// 
			// ribbonGraphic
			// 
			this.ribbonGraphic.KeyTips = "G";
			this.ribbonGraphic.Name = "ribbonGraphic";
			this.ribbonGraphic.Panel = this.graphicRibbon1;
			resources.ApplyResources(this.ribbonGraphic, "ribbonGraphic");
			// 
			// ribbonAppearance
			// 
			this.ribbonAppearance.KeyTips = "P";
			this.ribbonAppearance.Name = "ribbonAppearance";
			this.ribbonAppearance.Panel = this.appearanceRibbon1;
			resources.ApplyResources(this.ribbonAppearance, "ribbonAppearance");
			// 
			// ribbonTools
			// 
			this.ribbonTools.KeyTips = "T";
			this.ribbonTools.Name = "ribbonTools";
			this.ribbonTools.Panel = this.toolsRibbon1;
			resources.ApplyResources(this.ribbonTools, "ribbonTools");
			// 
			// ribbonText
			// 
			this.ribbonText.KeyTips = "X";
			this.ribbonText.Name = "ribbonText";
			this.ribbonText.Panel = this.textRibbonPanel1;
			resources.ApplyResources(this.ribbonText, "ribbonText");
			// 
			// buttonAppMenu
			// 
			this.buttonAppMenu.AutoExpandOnClick = true;
			this.buttonAppMenu.CanCustomize = false;
			this.buttonAppMenu.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
			this.buttonAppMenu.Image = global::SyvoRa.UIImages.NMSmallIcon32;
			this.buttonAppMenu.ImagePaddingHorizontal = 2;
			this.buttonAppMenu.ImagePaddingVertical = 2;
			this.buttonAppMenu.Name = "buttonAppMenu";
			this.buttonAppMenu.ShowSubItems = false;
			this.buttonAppMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonNew,
            this.buttonOpen,
            this.buttonClose,
            this.buttonSave,
            this.buttonSaveAs,
            this.buttonRecent,
            this.buttonItem8,
            this.buttonItem9,
            this.buttonLicense,
            this.buttonPurchase,
            this.buttonItemSendFeedback,
            this.buttonItemSendDefectReport,
            this.buttonVisitMineTro,
            this.buttonPrintPreview,
            this.buttonPrint,
            this.buttonPreferences,
            this.buttonExit});
			resources.ApplyResources(this.buttonAppMenu, "buttonAppMenu");
			this.buttonAppMenu.ExpandChange += new System.EventHandler(this.buttonAppMenu_ExpandChange);
			// 
			// buttonNew
			// 
			this.buttonNew.Image = global::SyvoRa.MenuPic16x16.New;
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlN);
			resources.ApplyResources(this.buttonNew, "buttonNew");
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.Image = global::SyvoRa.MenuPic16x16.OpenFolder;
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlO);
			resources.ApplyResources(this.buttonOpen, "buttonOpen");
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Name = "buttonClose";
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Image = global::SyvoRa.MenuPic16x16.Save;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonSaveAs
			// 
			this.buttonSaveAs.Name = "buttonSaveAs";
			this.buttonSaveAs.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlShiftS);
			resources.ApplyResources(this.buttonSaveAs, "buttonSaveAs");
			this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
			// 
			// buttonRecent
			// 
			this.buttonRecent.Name = "buttonRecent";
			this.buttonRecent.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.but____});
			resources.ApplyResources(this.buttonRecent, "buttonRecent");
			this.buttonRecent.ExpandChange += new System.EventHandler(this.buttonRecent_ExpandChange);
			// 
			// but____
			// 
			this.but____.Name = "but____";
			resources.ApplyResources(this.but____, "but____");
			// 
			// buttonItem8
			// 
			this.buttonItem8.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem8.Image")));
			this.buttonItem8.Name = "buttonItem8";
			this.buttonItem8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonImportMindManagerXML,
            this.buttonImportOmniOutline,
            this.buttonImportOPML});
			resources.ApplyResources(this.buttonItem8, "buttonItem8");
			// 
			// buttonImportMindManagerXML
			// 
			this.buttonImportMindManagerXML.Name = "buttonImportMindManagerXML";
			resources.ApplyResources(this.buttonImportMindManagerXML, "buttonImportMindManagerXML");
			this.buttonImportMindManagerXML.Click += new System.EventHandler(this.buttonImportMindManagerXML_Click);
			// 
			// buttonImportOmniOutline
			// 
			this.buttonImportOmniOutline.Name = "buttonImportOmniOutline";
			resources.ApplyResources(this.buttonImportOmniOutline, "buttonImportOmniOutline");
			this.buttonImportOmniOutline.Click += new System.EventHandler(this.buttonImportOmniOutline_Click);
			// 
			// buttonImportOPML
			// 
			this.buttonImportOPML.Name = "buttonImportOPML";
			resources.ApplyResources(this.buttonImportOPML, "buttonImportOPML");
			this.buttonImportOPML.Click += new System.EventHandler(this.buttonImportOPML_Click);
			// 
			// buttonItem9
			// 
			this.buttonItem9.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem9.Image")));
			this.buttonItem9.Name = "buttonItem9";
			this.buttonItem9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemExportToPDF,
            this.buttonExportMindManager,
            this.buttonExportScreenWriter,
            this.buttonExportRTF,
            this.buttonExportPNG,
            this.buttonExportJPEG});
			resources.ApplyResources(this.buttonItem9, "buttonItem9");
			// 
			// buttonItemExportToPDF
			// 
			this.buttonItemExportToPDF.Name = "buttonItemExportToPDF";
			resources.ApplyResources(this.buttonItemExportToPDF, "buttonItemExportToPDF");
			this.buttonItemExportToPDF.Click += new System.EventHandler(this.buttonItemExportToPDF_Click);
			// 
			// buttonExportMindManager
			// 
			this.buttonExportMindManager.Name = "buttonExportMindManager";
			resources.ApplyResources(this.buttonExportMindManager, "buttonExportMindManager");
			this.buttonExportMindManager.Click += new System.EventHandler(this.buttonExportMindManager_Click);
			// 
			// buttonExportScreenWriter
			// 
			this.buttonExportScreenWriter.Name = "buttonExportScreenWriter";
			resources.ApplyResources(this.buttonExportScreenWriter, "buttonExportScreenWriter");
			this.buttonExportScreenWriter.Click += new System.EventHandler(this.buttonExportScreenWriter_Click);
			// 
			// buttonExportRTF
			// 
			this.buttonExportRTF.Name = "buttonExportRTF";
			resources.ApplyResources(this.buttonExportRTF, "buttonExportRTF");
			this.buttonExportRTF.Click += new System.EventHandler(this.buttonExportRTF_Click);
			// 
			// buttonExportPNG
			// 
			this.buttonExportPNG.Name = "buttonExportPNG";
			resources.ApplyResources(this.buttonExportPNG, "buttonExportPNG");
			this.buttonExportPNG.Click += new System.EventHandler(this.buttonExportPNG_Click);
			// 
			// buttonExportJPEG
			// 
			this.buttonExportJPEG.Name = "buttonExportJPEG";
			resources.ApplyResources(this.buttonExportJPEG, "buttonExportJPEG");
			this.buttonExportJPEG.Click += new System.EventHandler(this.buttonExportJPEG_Click);
			// 
			// buttonLicense
			// 
			this.buttonLicense.BeginGroup = true;
			this.buttonLicense.Image = global::SyvoRa.MenuPic16x16.Licence;
			this.buttonLicense.Name = "buttonLicense";
			resources.ApplyResources(this.buttonLicense, "buttonLicense");
			this.buttonLicense.Click += new System.EventHandler(this.buttonLicense_Click);
			// 
			// buttonPurchase
			// 
			this.buttonPurchase.Name = "buttonPurchase";
			resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
			this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
			// 
			// buttonItemSendFeedback
			// 
			this.buttonItemSendFeedback.BeginGroup = true;
			this.buttonItemSendFeedback.Name = "buttonItemSendFeedback";
			resources.ApplyResources(this.buttonItemSendFeedback, "buttonItemSendFeedback");
			this.buttonItemSendFeedback.Click += new System.EventHandler(this.buttonItemSendFeedback_Click);
			// 
			// buttonItemSendDefectReport
			// 
			this.buttonItemSendDefectReport.Name = "buttonItemSendDefectReport";
			resources.ApplyResources(this.buttonItemSendDefectReport, "buttonItemSendDefectReport");
			this.buttonItemSendDefectReport.Click += new System.EventHandler(this.buttonItemSendDefectReport_Click);
			// 
			// buttonVisitMineTro
			// 
			this.buttonVisitMineTro.Name = "buttonVisitMineTro";
			resources.ApplyResources(this.buttonVisitMineTro, "buttonVisitMineTro");
			this.buttonVisitMineTro.Click += new System.EventHandler(this.buttonVisitMineTro_Click);
			// 
			// buttonPrintPreview
			// 
			this.buttonPrintPreview.BeginGroup = true;
			this.buttonPrintPreview.Name = "buttonPrintPreview";
			this.buttonPrintPreview.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlShiftP);
			resources.ApplyResources(this.buttonPrintPreview, "buttonPrintPreview");
			this.buttonPrintPreview.Click += new System.EventHandler(this.buttonPrintPreview_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Image = global::SyvoRa.MenuPic16x16.Print;
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlP);
			resources.ApplyResources(this.buttonPrint, "buttonPrint");
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonPreferences
			// 
			this.buttonPreferences.BeginGroup = true;
			this.buttonPreferences.Name = "buttonPreferences";
			resources.ApplyResources(this.buttonPreferences, "buttonPreferences");
			this.buttonPreferences.Click += new System.EventHandler(this.buttonPreferences_Click);
			// 
			// buttonExit
			// 
			this.buttonExit.Name = "buttonExit";
			this.buttonExit.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlQ);
			resources.ApplyResources(this.buttonExit, "buttonExit");
			this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
			// 
			// buttonEditMenu
			// 
			this.buttonEditMenu.AutoExpandOnClick = true;
			this.buttonEditMenu.Name = "buttonEditMenu";
			this.buttonEditMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonUndo,
            this.buttonRedo,
            this.buttonCut,
            this.buttonCopy,
            this.buttonPaste,
            this.buttonPasteAsPlainText,
            this.buttonPasteAsAttachedGr,
            this.buttonDelete,
            this.buttonSelectAll,
            this.buttonSelectSiblings,
            this.buttonSelectDescendants,
            this.buttonFind,
            this.buttonFindAgain,
            this.buttonItem37});
			resources.ApplyResources(this.buttonEditMenu, "buttonEditMenu");
			this.buttonEditMenu.ExpandChange += new System.EventHandler(this.buttonEditMenu_ExpandChange);
			// 
			// buttonUndo
			// 
			this.buttonUndo.Name = "buttonUndo";
			resources.ApplyResources(this.buttonUndo, "buttonUndo");
			this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
			// 
			// buttonRedo
			// 
			this.buttonRedo.Name = "buttonRedo";
			resources.ApplyResources(this.buttonRedo, "buttonRedo");
			this.buttonRedo.Click += new System.EventHandler(this.buttonRedo_Click);
			// 
			// buttonCut
			// 
			this.buttonCut.BeginGroup = true;
			this.buttonCut.Name = "buttonCut";
			resources.ApplyResources(this.buttonCut, "buttonCut");
			this.buttonCut.Click += new System.EventHandler(this.buttonCut_Click);
			// 
			// buttonCopy
			// 
			this.buttonCopy.Name = "buttonCopy";
			resources.ApplyResources(this.buttonCopy, "buttonCopy");
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// buttonPaste
			// 
			this.buttonPaste.Name = "buttonPaste";
			resources.ApplyResources(this.buttonPaste, "buttonPaste");
			this.buttonPaste.Click += new System.EventHandler(this.buttonPaste_Click);
			// 
			// buttonPasteAsPlainText
			// 
			this.buttonPasteAsPlainText.Name = "buttonPasteAsPlainText";
			this.buttonPasteAsPlainText.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlShiftT);
			resources.ApplyResources(this.buttonPasteAsPlainText, "buttonPasteAsPlainText");
			this.buttonPasteAsPlainText.Click += new System.EventHandler(this.buttonPasteAsPlainText_Click);
			// 
			// buttonPasteAsAttachedGr
			// 
			this.buttonPasteAsAttachedGr.Name = "buttonPasteAsAttachedGr";
			this.buttonPasteAsAttachedGr.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlShiftG);
			resources.ApplyResources(this.buttonPasteAsAttachedGr, "buttonPasteAsAttachedGr");
			this.buttonPasteAsAttachedGr.Click += new System.EventHandler(this.buttonPasteAsAttachedGr_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Name = "buttonDelete";
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.BeginGroup = true;
			this.buttonSelectAll.Name = "buttonSelectAll";
			resources.ApplyResources(this.buttonSelectAll, "buttonSelectAll");
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonSelectSiblings
			// 
			this.buttonSelectSiblings.Name = "buttonSelectSiblings";
			resources.ApplyResources(this.buttonSelectSiblings, "buttonSelectSiblings");
			this.buttonSelectSiblings.Click += new System.EventHandler(this.buttonSelectSiblings_Click);
			// 
			// buttonSelectDescendants
			// 
			this.buttonSelectDescendants.Name = "buttonSelectDescendants";
			resources.ApplyResources(this.buttonSelectDescendants, "buttonSelectDescendants");
			this.buttonSelectDescendants.Click += new System.EventHandler(this.buttonSelectDescendants_Click);
			// 
			// buttonFind
			// 
			this.buttonFind.BeginGroup = true;
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlF);
			resources.ApplyResources(this.buttonFind, "buttonFind");
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// buttonFindAgain
			// 
			this.buttonFindAgain.Name = "buttonFindAgain";
			this.buttonFindAgain.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F3);
			resources.ApplyResources(this.buttonFindAgain, "buttonFindAgain");
			this.buttonFindAgain.Click += new System.EventHandler(this.buttonFindAgain_Click);
			// 
			// buttonItem37
			// 
			this.buttonItem37.BeginGroup = true;
			this.buttonItem37.Name = "buttonItem37";
			this.buttonItem37.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonCopyMindMapAsRTF,
            this.buttonCopyMindMapAsPNG});
			resources.ApplyResources(this.buttonItem37, "buttonItem37");
			// 
			// buttonCopyMindMapAsRTF
			// 
			this.buttonCopyMindMapAsRTF.Name = "buttonCopyMindMapAsRTF";
			resources.ApplyResources(this.buttonCopyMindMapAsRTF, "buttonCopyMindMapAsRTF");
			this.buttonCopyMindMapAsRTF.Click += new System.EventHandler(this.buttonCopyMindMapAsRTF_Click);
			// 
			// buttonCopyMindMapAsPNG
			// 
			this.buttonCopyMindMapAsPNG.Name = "buttonCopyMindMapAsPNG";
			resources.ApplyResources(this.buttonCopyMindMapAsPNG, "buttonCopyMindMapAsPNG");
			this.buttonCopyMindMapAsPNG.Click += new System.EventHandler(this.buttonCopyMindMapAsPNG_Click);
			// 
			// buttonItemLanguage
			// 
			this.buttonItemLanguage.Name = "buttonItemLanguage";
			this.buttonItemLanguage.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemDefaultLanguage});
			resources.ApplyResources(this.buttonItemLanguage, "buttonItemLanguage");
			this.buttonItemLanguage.Click += new System.EventHandler(this.buttonItemLanguage_Click);
			// 
			// buttonItemDefaultLanguage
			// 
			this.buttonItemDefaultLanguage.Name = "buttonItemDefaultLanguage";
			resources.ApplyResources(this.buttonItemDefaultLanguage, "buttonItemDefaultLanguage");
			this.buttonItemDefaultLanguage.Click += new System.EventHandler(this.buttonItemDefaultLanguage_Click);
			// 
			// buttonHelpMenu
			// 
			this.buttonHelpMenu.AutoExpandOnClick = true;
			this.buttonHelpMenu.Name = "buttonHelpMenu";
			this.buttonHelpMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonAboutMineTro,
            this.buttonCheckUpdate,
            this.buttonMineTroWebSite,
            this.buttonItemTutor,
            this.buttonManual});
			resources.ApplyResources(this.buttonHelpMenu, "buttonHelpMenu");
			// 
			// buttonAboutMineTro
			// 
			this.buttonAboutMineTro.Name = "buttonAboutMineTro";
			resources.ApplyResources(this.buttonAboutMineTro, "buttonAboutMineTro");
			this.buttonAboutMineTro.Click += new System.EventHandler(this.buttonAboutMineTro_Click);
			// 
			// buttonCheckUpdate
			// 
			this.buttonCheckUpdate.Name = "buttonCheckUpdate";
			resources.ApplyResources(this.buttonCheckUpdate, "buttonCheckUpdate");
			this.buttonCheckUpdate.Click += new System.EventHandler(this.buttonCheckUpdate_Click);
			// 
			// buttonMineTroWebSite
			// 
			this.buttonMineTroWebSite.Name = "buttonMineTroWebSite";
			resources.ApplyResources(this.buttonMineTroWebSite, "buttonMineTroWebSite");
			this.buttonMineTroWebSite.Click += new System.EventHandler(this.buttonMineTroWebSite_Click);
			// 
			// buttonItemTutor
			// 
			this.buttonItemTutor.Name = "buttonItemTutor";
			resources.ApplyResources(this.buttonItemTutor, "buttonItemTutor");
			this.buttonItemTutor.Click += new System.EventHandler(this.buttonItemTutor_Click);
			// 
			// buttonManual
			// 
			this.buttonManual.Name = "buttonManual";
			this.buttonManual.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
			resources.ApplyResources(this.buttonManual, "buttonManual");
			this.buttonManual.Click += new System.EventHandler(this.buttonManual_Click);
			// 
			// barBottom
			// 
			resources.ApplyResources(this.barBottom, "barBottom");
			this.barBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
			this.barBottom.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
			this.barBottom.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelStatus,
            this.labelItem2,
            this.buttonZoomMode,
            this.containerZoomText,
            this.buttonDropZoom,
            this.labelItem3,
            this.containerScaleText,
            this.buttonDropScale,
            this.buttonDetail,
            this.buttonItemBranchNotesWindow,
            this.buttonItemScreenwritingWindow});
			this.barBottom.Name = "barBottom";
			this.barBottom.Stretch = true;
			this.barBottom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.barBottom.TabStop = false;
			// 
			// labelStatus
			// 
			this.labelStatus.BorderType = DevComponents.DotNetBar.eBorderType.None;
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Stretch = true;
			// 
			// labelItem2
			// 
			this.labelItem2.BorderType = DevComponents.DotNetBar.eBorderType.None;
			this.labelItem2.Name = "labelItem2";
			resources.ApplyResources(this.labelItem2, "labelItem2");
			// 
			// buttonZoomMode
			// 
			this.buttonZoomMode.Image = global::SyvoRa.UIImages.zoomincursor;
			this.buttonZoomMode.Name = "buttonZoomMode";
			this.buttonZoomMode.Click += new System.EventHandler(this.buttonZoomMode_Click);
			// 
			// containerZoomText
			// 
			this.containerZoomText.AllowItemResize = false;
			this.containerZoomText.Control = null;
			this.containerZoomText.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.containerZoomText.Name = "containerZoomText";
			this.containerZoomText.ContainerLoadControl += new System.EventHandler(this.containerZoomText_ContainerLoadControl);
			// 
			// buttonDropZoom
			// 
			this.buttonDropZoom.AutoExpandOnClick = true;
			this.buttonDropZoom.FitText = MsgStr.FitWindow;
			this.buttonDropZoom.Name = "buttonDropZoom";
			this.buttonDropZoom.SelectedScale = 100;
			resources.ApplyResources(this.buttonDropZoom, "buttonDropZoom");
			this.buttonDropZoom.FitAction += new System.EventHandler(this.buttonDropZoom_FitAction);
			this.buttonDropZoom.SelectedScaleChanged += new System.EventHandler(this.buttonDropZoom_SelectedScaleChanged);
			// 
			// labelItem3
			// 
			this.labelItem3.BorderType = DevComponents.DotNetBar.eBorderType.None;
			this.labelItem3.Name = "labelItem3";
			resources.ApplyResources(this.labelItem3, "labelItem3");
			// 
			// containerScaleText
			// 
			this.containerScaleText.AllowItemResize = false;
			this.containerScaleText.Control = null;
			this.containerScaleText.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.containerScaleText.Name = "containerScaleText";
			this.containerScaleText.ContainerLoadControl += new System.EventHandler(this.containerScaleText_ContainerLoadControl);
			// 
			// buttonDropScale
			// 
			this.buttonDropScale.AutoExpandOnClick = true;
			this.buttonDropScale.FitText = "Fit Page";
			this.buttonDropScale.Name = "buttonDropScale";
			this.buttonDropScale.SelectedScale = 100;
			resources.ApplyResources(this.buttonDropScale, "buttonDropScale");
			this.buttonDropScale.FitAction += new System.EventHandler(this.buttonDropScale_FitAction);
			this.buttonDropScale.SelectedScaleChanged += new System.EventHandler(this.buttonDropScale_SelectedScaleChanged);
			// 
			// buttonDetail
			// 
			this.buttonDetail.Name = "buttonDetail";
			this.buttonDetail.PopupType = DevComponents.DotNetBar.ePopupType.Container;
			resources.ApplyResources(this.buttonDetail, "buttonDetail");
			this.buttonDetail.NMPopupContainerLoad += new System.EventHandler(this.buttonDetail_PopupContainerLoad);
			// 
			// buttonItemBranchNotesWindow
			// 
			this.buttonItemBranchNotesWindow.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemBranchNotesWindow.Image")));
			this.buttonItemBranchNotesWindow.Name = "buttonItemBranchNotesWindow";
			resources.ApplyResources(this.buttonItemBranchNotesWindow, "buttonItemBranchNotesWindow");
			this.buttonItemBranchNotesWindow.Click += new System.EventHandler(this.buttonItemBranchNotesWindow_Click);
			// 
			// buttonItemScreenwritingWindow
			// 
			this.buttonItemScreenwritingWindow.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemScreenwritingWindow.Image")));
			this.buttonItemScreenwritingWindow.Name = "buttonItemScreenwritingWindow";
			resources.ApplyResources(this.buttonItemScreenwritingWindow, "buttonItemScreenwritingWindow");
			this.buttonItemScreenwritingWindow.Click += new System.EventHandler(this.buttonItemScreenwritingWindow_Click);
			// 
			// dockContainerItem1
			// 
			this.dockContainerItem1.Name = "dockContainerItem1";
			resources.ApplyResources(this.dockContainerItem1, "dockContainerItem1");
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
			this.dotNetBarManager1.EnableFullSizeDock = false;
			this.dotNetBarManager1.FillDockSite = this.dockSite1;
			this.dotNetBarManager1.LeftDockSite = this.barLeftDockSite;
			this.dotNetBarManager1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.dotNetBarManager1.ParentForm = this;
			this.dotNetBarManager1.RightDockSite = this.barRightDockSite;
			this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite5;
			this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite2;
			this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite3;
			this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite4;
			this.dotNetBarManager1.TopDockSite = this.barTopDockSite;
			this.dotNetBarManager1.DockTabClosing += new DevComponents.DotNetBar.DockTabClosingEventHandler(this.dotNetBarManager1_DockTabClosing);
			this.dotNetBarManager1.BarDock += new System.EventHandler(this.dotNetBarManager1_BarDock);
			this.dotNetBarManager1.DockTabChange += new DevComponents.DotNetBar.DotNetBarManager.DockTabChangeEventHandler(this.dotNetBarManager1_DockTabChange);
			// 
			// barBottomDockSite
			// 
			this.barBottomDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.barBottomDockSite, "barBottomDockSite");
			this.barBottomDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barBottomDockSite.Name = "barBottomDockSite";
			this.barBottomDockSite.TabStop = false;
			// 
			// dockSite1
			// 
			this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite1.BackColor2 = System.Drawing.SystemColors.AppWorkspace;
			resources.ApplyResources(this.dockSite1, "dockSite1");
			this.dockSite1.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.dockSite1.Name = "dockSite1";
			this.dockSite1.TabStop = false;
			// 
			// barLeftDockSite
			// 
			this.barLeftDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.barLeftDockSite, "barLeftDockSite");
			this.barLeftDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barLeftDockSite.Name = "barLeftDockSite";
			this.barLeftDockSite.TabStop = false;
			// 
			// barRightDockSite
			// 
			this.barRightDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.barRightDockSite, "barRightDockSite");
			this.barRightDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barRightDockSite.Name = "barRightDockSite";
			this.barRightDockSite.TabStop = false;
			// 
			// dockSite5
			// 
			this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.dockSite5, "dockSite5");
			this.dockSite5.Name = "dockSite5";
			this.dockSite5.TabStop = false;
			// 
			// dockSite2
			// 
			this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.dockSite2, "dockSite2");
			this.dockSite2.Name = "dockSite2";
			this.dockSite2.TabStop = false;
			// 
			// dockSite3
			// 
			this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.dockSite3, "dockSite3");
			this.dockSite3.Name = "dockSite3";
			this.dockSite3.TabStop = false;
			// 
			// dockSite4
			// 
			this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.dockSite4, "dockSite4");
			this.dockSite4.Name = "dockSite4";
			this.dockSite4.TabStop = false;
			// 
			// barTopDockSite
			// 
			this.barTopDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this.barTopDockSite, "barTopDockSite");
			this.barTopDockSite.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
			this.barTopDockSite.Name = "barTopDockSite";
			this.barTopDockSite.TabStop = false;
			// 
			// contextMenuBar1
			// 
			this.contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemTabMenu});
			resources.ApplyResources(this.contextMenuBar1, "contextMenuBar1");
			this.contextMenuBar1.Name = "contextMenuBar1";
			this.contextMenuBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.contextMenuBar1.TabStop = false;
			// 
			// buttonItemTabMenu
			// 
			this.buttonItemTabMenu.AutoExpandOnClick = true;
			this.buttonItemTabMenu.Name = "buttonItemTabMenu";
			this.buttonItemTabMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemCopyMapToExistingDocument});
			resources.ApplyResources(this.buttonItemTabMenu, "buttonItemTabMenu");
			this.buttonItemTabMenu.PopupShowing += new System.EventHandler(this.buttonItemTabMenu_PopupShowing);
			// 
			// buttonItemCopyMapToExistingDocument
			// 
			this.buttonItemCopyMapToExistingDocument.GlobalName = "CopyMapToExistingDocument";
			this.buttonItemCopyMapToExistingDocument.Name = "buttonItemCopyMapToExistingDocument";
			this.buttonItemCopyMapToExistingDocument.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemCopyMapToExistingDocumentOther});
			resources.ApplyResources(this.buttonItemCopyMapToExistingDocument, "buttonItemCopyMapToExistingDocument");
			// 
			// buttonItemCopyMapToExistingDocumentOther
			// 
			this.buttonItemCopyMapToExistingDocumentOther.Name = "buttonItemCopyMapToExistingDocumentOther";
			resources.ApplyResources(this.buttonItemCopyMapToExistingDocumentOther, "buttonItemCopyMapToExistingDocumentOther");
			this.buttonItemCopyMapToExistingDocumentOther.Click += new System.EventHandler(this.buttonItemCopyMapToExistingDocumentOther_Click);
			// 
			// DocumentForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.contextMenuBar1);
			this.Controls.Add(this.dockSite1);
			this.Controls.Add(this.barBottom);
			this.Controls.Add(this.ribbonControl1);
			this.Controls.Add(this.barLeftDockSite);
			this.Controls.Add(this.barRightDockSite);
			this.Controls.Add(this.barTopDockSite);
			this.Controls.Add(this.barBottomDockSite);
			this.Controls.Add(this.dockSite2);
			this.Controls.Add(this.dockSite3);
			this.Controls.Add(this.dockSite4);
			this.Controls.Add(this.dockSite5);
			this.Name = "DocumentForm";
			this.ribbonControl1.ResumeLayout(false);
			this.ribbonControl1.PerformLayout();
			this.textRibbonPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barBottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

        private ZendeRel.DotNetBar.CustomRibbonControl ribbonControl1;
        private DevComponents.DotNetBar.Office2007StartButton buttonAppMenu;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonEditMenu;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        private DevComponents.DotNetBar.Bar barBottom;
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
        private DevComponents.DotNetBar.DockSite barBottomDockSite;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.DockSite barLeftDockSite;
        private DevComponents.DotNetBar.DockSite barRightDockSite;
        private DevComponents.DotNetBar.DockSite barTopDockSite;
        private DevComponents.DotNetBar.LabelItem labelStatus;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.LabelItem labelItem3;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonDetail;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemBranchNotesWindow;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemScreenwritingWindow;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonUndo;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonRedo;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonCut;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonCopy;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPaste;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPasteAsPlainText;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPasteAsAttachedGr;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItem37;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonDelete;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonSelectAll;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonHelpMenu;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonAboutMineTro;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonCheckUpdate;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonMineTroWebSite;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonManual;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonCopyMindMapAsRTF;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonCopyMindMapAsPNG;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonFind;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonFindAgain;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.DockSite dockSite4;
        private DevComponents.DotNetBar.DockSite dockSite5;

        private SyvoRa.Panels.AddRibbon addRibbon1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonAdd;
        private SyvoRa.Panels.MapRibbon mapRibbon1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemMap;
        private SyvoRa.Panels.AppearanceRibbon appearanceRibbon1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonAppearance;
        private SyvoRa.Panels.DocumentRibbon documentRibbon1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonDocument;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonNew;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonOpen;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonSave;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonSaveAs;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonRecent;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonItem8;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonItem9;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonLicense;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPurchase;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonVisitMineTro;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPrint;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPrintPreview;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonPreferences;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonExit;
        private ZendeRel.DotNetBar.NMPopupButtonItem but____;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonImportMindManagerXML;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonExportMindManager;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonImportOmniOutline;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonImportOPML;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonExportScreenWriter;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonExportRTF;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonExportPNG;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonExportJPEG;
        private SyvoRa.Panels.ToolsRibbon toolsRibbon1;
        public DevComponents.DotNetBar.RibbonTabItem ribbonTools;
        private SyvoRa.Panels.GraphicRibbon graphicRibbon1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonGraphic;
        private SyvoRa.Panels.BranchRibbon branchRibbon1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemBranch;
        private ZendeRel.DotNetBar.NMPopupButtonItem buttonZoomMode;

		private NRichEdit.TextRibbonPanel textRibbonPanel1;
		private DevComponents.DotNetBar.RibbonTabItem ribbonText;
		private DevComponents.DotNetBar.RibbonBar ribbonBarRapidFire;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonItemRapidFire;
		private DevComponents.DotNetBar.ControlContainerItem containerZoomText;
		private DevComponents.DotNetBar.ControlContainerItem containerScaleText;
		private ZendeRel.DotNetBar.NMPopupButtonItem buttonClose;
        private MineTro.GUI.ScaleButtonItem buttonDropZoom;
        private MineTro.GUI.ScaleButtonItem buttonDropScale;
		private DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
		private DevComponents.DotNetBar.ButtonItem buttonItemTabMenu;
		private DevComponents.DotNetBar.ButtonItem buttonItemCopyMapToExistingDocument;
		private DevComponents.DotNetBar.ButtonItem buttonItemCopyMapToExistingDocumentOther;
		private DevComponents.DotNetBar.ButtonItem buttonItemLanguage;
		private DevComponents.DotNetBar.ButtonItem buttonItemDefaultLanguage;
		private DevComponents.DotNetBar.ButtonItem buttonSelectSiblings;
		private DevComponents.DotNetBar.ButtonItem buttonSelectDescendants;
		private DevComponents.DotNetBar.ButtonItem buttonItemSendFeedback;
		private DevComponents.DotNetBar.ButtonItem buttonItemSendDefectReport;
		private DevComponents.DotNetBar.ButtonItem buttonItemExportToPDF;
		private DevComponents.DotNetBar.ButtonItem buttonItemTutor;
    }
}
