/*
 * Shows a settings window in which a one-column option grid with eight image rows chooses which
 * page fills pContent. A row selection reaches HSelectionChanged, which sets CurrentPanel. That
 * setter creates the page on first use, calls Setup, brings the page to the front of pContent and
 * marks its row in the grid, with ignoreChanges blocking the echoed grid event. Shared hands out
 * one instance that is rebuilt only after disposal. ShowPreference refreshes the current page,
 * shows the dialog modally, then asks every open document to redraw.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using GNUstep.Foundation;
using MineTro;
using MineTro.Plugins;

using MineTro.Permissions;

using SyvoRa.EditorWindows;
using ZendeRel.Controls;
using ZendeRel.Grid;
using SyvoRa.Properties;
using ZendeRel.Parsers;

namespace SyvoRa.Preference
{
    /// <summary>
    /// Settings dialog: the option grid on the left picks one of eight pages shown in pContent, and
    /// each page is created on first use.
    /// </summary>
    public class PreferenceDialog : ToolWindow
    {
        #region Members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pContent;
		private System.Windows.Forms.Button butOK;
        #endregion

        /// <summary>
        /// The page last chosen through CurrentPanel. The constructor always ends with a page
        /// chosen, so ShowPreference can call Setup on it without a null check.
        /// </summary>
        private IPreferencePanel topPreference;

        private OptionGrid optionGrid1;
        private OptionGridModel panelModel;

        /// <summary>
        /// True only while the CurrentPanel setter moves the grid selection itself.
        /// </summary>
        bool ignoreChanges;

        /// <summary>
        /// Each page field stays null until that page is first chosen. After that the page lives as
        /// a docked child of pContent and is reused rather than rebuilt.
        /// </summary>
        ColorPreference pColor;
        LayoutPreference pLayout;
        TextPreference pText;
        DisplayPreference pDisplay;
        LinkLinesPreference pLinkLines;
        SavePreference pSave;
        SWPreference swPreference;
        KeyboardPreference keyboard;

		#region Dispose
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base window
		/// release the form and its child pages.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region MineTro Generated Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferenceDialog));
            this.pContent = new System.Windows.Forms.Panel();
            this.butOK = new System.Windows.Forms.Button();
            this.optionGrid1 = new ZendeRel.Controls.OptionGrid();
            this.SuspendLayout();
            // 
            // pContent
            // 
            this.pContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pContent.Location = new System.Drawing.Point(168, 13);
            this.pContent.MinimumSize = new System.Drawing.Size(286, 394);
            this.pContent.Name = "pContent";
            this.pContent.Size = new System.Drawing.Size(326, 514);
            this.pContent.TabIndex = 1;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butOK.Location = new System.Drawing.Point(419, 533);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 3;
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.HOk);
            // 
            // optionGrid1
            // 
            this.optionGrid1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.optionGrid1.AutoScrollMinSize = new System.Drawing.Size(1, 1);
            this.optionGrid1.BackColor = System.Drawing.SystemColors.Control;
            this.optionGrid1.ClientBackColor = System.Drawing.SystemColors.Window;
            this.optionGrid1.GridColor = System.Drawing.SystemColors.Control;
            this.optionGrid1.IsKeyNavigate = false;
            this.optionGrid1.IsMouseScroll = false;
            this.optionGrid1.Location = new System.Drawing.Point(12, 13);
            this.optionGrid1.MinimumSize = new System.Drawing.Size(0, 34);
            this.optionGrid1.Name = "optionGrid1";
            this.optionGrid1.PicSize = 32;
            this.optionGrid1.ResizeColumnMode = ZendeRel.Grid.ResizeMode.Both;
            this.optionGrid1.SelectedBackground = System.Drawing.SystemColors.Highlight;
            this.optionGrid1.ShowColumnGrid = false;
            this.optionGrid1.ShowRowGrid = false;
            this.optionGrid1.ShowText = true;
            this.optionGrid1.Size = new System.Drawing.Size(150, 514);
            this.optionGrid1.TabIndex = 4;
            this.optionGrid1.Text = "optionGrid1";
            this.optionGrid1.VerticalScrollBarPolicy = ZendeRel.Controls.ScrollBarPolicy.Auto;
            // 
            // PreferenceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butOK;
            this.ClientSize = new System.Drawing.Size(508, 562);
            this.Controls.Add(this.optionGrid1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.pContent);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(429, 595);
            this.Name = "PreferenceDialog";
            this.ResumeLayout(false);
        }
		#endregion

		#region Constructor
		public PreferenceDialog()
		{
			// Runs first because the grid setup below needs optionGrid1 and pContent to exist.
			InitializeComponent();
            // Row indexes must equal the PrefPanel values, because HSelectionChanged casts the row
            // to PrefPanel and CurrentPanel casts it back to a row.
            panelModel = new OptionGridModel(8);
            // Row order follows the INDEX constants, so each image and label lands on the row of
            // the page it opens.
            panelModel[INDEX_COLOR, 0].Image = SyvoRa.Properties.Resources.Colors48;
            panelModel[INDEX_COLOR, 0].Text = MsgStr.Colors;
            panelModel[INDEX_TEXT, 0].Image = SyvoRa.Properties.Resources.Text48;
            panelModel[INDEX_TEXT, 0].Text = MsgStr.Text;
            panelModel[INDEX_LAYOUT, 0].Image = SyvoRa.Properties.Resources.Layout48;
            panelModel[INDEX_LAYOUT, 0].Text = MsgStr.Layout;
            panelModel[INDEX_DISPLAY, 0].Image = SyvoRa.Properties.Resources.TreeDisplay48;
            panelModel[INDEX_DISPLAY, 0].Text = MsgStr.Display;
            panelModel[INDEX_LINKLINE, 0].Image = SyvoRa.Properties.Resources.LinkLine48;
            panelModel[INDEX_LINKLINE, 0].Text = MsgStr.LinkLine;
            panelModel[INDEX_SAVEPRINT, 0].Image = SyvoRa.Properties.Resources.SavingAndPrinting48;
            panelModel[INDEX_SAVEPRINT, 0].Text = MsgStr.SaveAndPrint;
            panelModel[INDEX_SCREENWRITER, 0].Image = SyvoRa.Properties.Resources.ScreenWriter48;
            panelModel[INDEX_SCREENWRITER, 0].Text = MsgStr.ScreenWriting;
            panelModel[INDEX_KEYBOARD, 0].Image = SyvoRa.Properties.Resources.keyboard_key;
            panelModel[INDEX_KEYBOARD, 0].Text = MsgStr.Keyboard;
            // Replaces the 32 set in InitializeComponent.
            this.optionGrid1.PicSize = 48;

            // The model is attached before the column weight and selection settings, which act on
            // the grid's rows and columns.
            optionGrid1.GridModel = panelModel;

            this.optionGrid1.ColumnWidth.Weights[0] = 1;
            this.optionGrid1.ShowRowGrid = false;
            this.optionGrid1.ShowColumnGrid = false;
            this.optionGrid1.ShowColumnHeader = false;
            this.optionGrid1.ShowRowHeader = false;
            // Row mode makes a click select a whole row, so e.MinRow in HSelectionChanged names
            // the page.
            this.optionGrid1.Selection.Mode = GridSelectionMode.Row;
            this.optionGrid1.HorizontalScrollBarPolicy = ScrollBarPolicy.Auto;
            this.optionGrid1.Selection.SelectionChanged += this.HSelectionChanged;
            // Selecting row 0 here runs HSelectionChanged, which creates the color page and sets
            // it up as the page shown.
            this.optionGrid1.Selection.SelectTo(new CellLocation(0, 0));
            // If selecting row 0 raised no SelectionChanged, no page exists yet, so the color page
            // is set up here directly.
            if (this.pColor == null)
                this.CurrentPanel = PrefPanel.Color;
            this.Text = MsgStr.MineTroPreferences;
		}
        #endregion

        #region Public Methods
        public PrefPanel CurrentPanel
        {
            get 
            {
                // Child index 0 is the visible page, because the setter brings the chosen panel to
                // index 0.
                if (pContent.Controls.Count == 0)
                    return PrefPanel.Color;
                // Matching is by reference against the page fields. A child that matches none of
                // them also yields Color.
                Control panel = pContent.Controls[0];
                if (panel == pColor)
                    return PrefPanel.Color;
                if (panel == pText)
                    return PrefPanel.Text;
                if (panel == pLayout)
                    return PrefPanel.Layout;
                if (panel == pDisplay)
                    return PrefPanel.Display;
                if (panel == pLinkLines)
                    return PrefPanel.LinkLine;
                if (panel == pSave)
                    return PrefPanel.SavePrint;
                if (panel == swPreference)
                    return PrefPanel.ScreenWriter;
                else if (panel == keyboard)
                    return PrefPanel.Keyboard;
                return PrefPanel.Color;
            }
            set
            {
                Control panel;
                // Each case reuses the stored page, or creates it docked to fill pContent and
                // stores it, so a page is built at most once per dialog.
                switch (value)
                {
                    // Any value without a case, Color included, falls back to the color page.
                    default:
                        panel = pColor;
                        if (panel == null)
                            panel = pColor = new ColorPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.Text: 
                        panel = pText; 
                        if (panel == null)
                            panel = pText = new TextPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.Layout: 
                        panel = pLayout; 
                        if (panel == null)
                            panel = pLayout = new LayoutPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.Display: 
                        panel = pDisplay; 
                        if (panel == null)
                            panel = pDisplay = new DisplayPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.LinkLine: 
                        panel = pLinkLines;
                        if (panel == null)
                            panel = pLinkLines = new LinkLinesPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.SavePrint: 
                        panel = pSave;
                        if (panel == null)
                            panel = pSave = new SavePreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.ScreenWriter:
                        panel = swPreference; 
                        if (panel == null)
                            panel = swPreference = new SWPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                    case PrefPanel.Keyboard: 
                        panel = keyboard;
                        if (panel == null)
                            panel = keyboard = new KeyboardPreference() { Dock = DockStyle.Fill, Parent = this.pContent };
                        break;
                }
                // Setup refreshes the page from current settings every time it is shown, not only
                // when it is created.
                this.topPreference = (IPreferencePanel)panel;
                // The cast requires every page type to implement IPreferencePanel, or it throws
                // here.
                this.topPreference.Setup();

                // All pages fill pContent, so the child at index 0 is the one on top and the only
                // one seen. The getter reads that same index back.
                this.pContent.Controls.SetChildIndex(panel, 0);
                    
                // set selected row
                try
                {
                    // The flag stops the grid's SelectionChanged from setting CurrentPanel again
                    // and recursing.
                    ignoreChanges = true;
                    // The enum value is cast back to its row. For example, Display goes to row 3,
                    // the INDEX_DISPLAY row, given the matching values.
                    optionGrid1.Selection.AddRow((int)value);
                }
                finally { ignoreChanges = false; }
            }
        }

        /// <summary>
        /// Static, so every caller of Shared gets the same window and the page it last showed.
        /// </summary>
        static PreferenceDialog shared;
        public static PreferenceDialog Shared
        {
            // A single shared dialog is recreated only after it has been disposed. OK only hides
            // it, so it is reused.
            get { if (shared == null || shared.IsDisposed) shared = new PreferenceDialog(); return shared; }
        }
        /// <summary>
        /// Setup runs before ShowDialog so the visible page reflects settings that changed while
        /// the dialog was hidden.
        /// </summary>
        public void ShowPreference()
        {
            // update user interface
            this.topPreference.Setup();

            // Blocks until the dialog is hidden by OK, Esc or the close box, since butOK is also
            // the CancelButton. The redraw below runs in each case.
            ShowDialog();
            // The maps take the preferences they do not set themselves, so every document is
            // laid out and drawn again with the new values.
            foreach (DocumentForm form in Program.GetForms())
                if (form.Document != null)
                    form.Document.Post("GraphicNeedsRedraw");
        }
        #endregion

        #region Table View Notify
        /// <summary>
        /// Grid selection events also arrive while the setter marks the row itself. Those are
        /// dropped here to avoid re-entering the setter.
        /// </summary>
        void HSelectionChanged(object sender, GridSelectionEventArgs e)
        {
            if(ignoreChanges)
                return;
            // With row selection MinRow is the chosen row. For example, row 5 becomes SavePrint
            // and opens the save and print page.
            this.CurrentPanel = (PrefPanel)e.MinRow;
        }
        #endregion
        #region OK Action

        void HOk(object sender, EventArgs e)
        {
            // Replaces the Cancel result that butOK carries from the designer, so a caller of
            // ShowDialog sees OK.
            DialogResult = DialogResult.OK;
            // Hiding rather than closing keeps the instance undisposed, so Shared hands back the
            // same window with its pages next time.
            Hide();
        }

        #endregion

        #region Preference Panels
        /// <summary>
        /// Row numbers of the eight pages in the option grid. They must stay 0 to 7 in this order
        /// to match the OptionGridModel(8) rows and the PrefPanel casts.
        /// </summary>
        public const int INDEX_COLOR = 0;
        public const int INDEX_TEXT = 1;
        public const int INDEX_LAYOUT = 2;
        public const int INDEX_DISPLAY = 3;
        public const int INDEX_LINKLINE = 4;
        public const int INDEX_SAVEPRINT = 5;
        public const int INDEX_SCREENWRITER = 6;
        public const int INDEX_KEYBOARD = 7;
        #endregion
    }
}
