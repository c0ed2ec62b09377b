/*
 * Shows and edits a document's metadata. Creator, organization, keywords and comments are
 * editable, while the revision number and the creation and last-save dates are read-only.
 * LoadDataFromDocument copies the values from the current maps document into the controls when the
 * handle is created and whenever edits are reset. SaveDataToDocument writes the editable fields
 * back in one call. An IsDirty flag is raised by text and keyword edits, cleared after each load
 * or save, and enables the reset button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
    using GNUstep.AppKit;
    using GNUstep.Foundation;
    using MineTro.Datas;
    using MineTro.Utils;

    /// <summary>
    /// User interface for editing the metadata of a document
    /// </summary>
    public class DocumentMetadataPanel : BasePanel
    {
        public DocumentMetadataPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Loading waits for the handle so the controls exist, and it runs again each time the
            // handle is created.
            LoadDataFromDocument();
        }

        public void LoadDataFromDocument()
        {
            // With no document, the controls keep what they showed and IsDirty is left unchanged.
            if (IsMapDocNotNull())
            {
                textBoxCreator.Text = GetMapsDoc().Creator();
                textBoxOrganization.Text = GetMapsDoc().Organization();
                NSArray keywordsSource = GetMapsDoc().Keywords();
                List<string> keywords = new List<string>();
                if (keywordsSource != null)
                {
                    foreach (NSString item in keywordsSource)
                    {
                        if (item != null)
                        {
                            // Null entries are dropped; each NSString is converted implicitly to
                            // string for the list box.
                            keywords.Add(item);
                        }
                    }
                }
                // The list is cleared before refilling so repeated loads don't duplicate keywords.
                listBoxKeywords.Items.Clear();
                listBoxKeywords.Items.AddRange(keywords.ToArray());
                textBoxComments.Text = GetMapsDoc().Comments();
                labelRevisionNumber.Text = GetMapsDoc().RevisionNumber().ToString();

                NSDate creationDateSource = GetMapsDoc().CreationDate();
                if (creationDateSource != null)
                {
                    DateTime creationDate = creationDateSource;
                    labelCreationDate.Text = creationDate.ToLongDateString();
                    labelCreationTime.Text = creationDate.ToShortTimeString();
                }

                NSDate lastSaveDate = GetMapsDoc().LastSaveDate();
                if (lastSaveDate != null)
                {
                    DateTime lastSave = lastSaveDate;
                    labelLastSaveDate.Text = lastSave.ToString();
                }
                // Assigning the text boxes above fires their TextChanged handlers, which set
                // IsDirty; clearing it last makes a fresh load count as unmodified.
                IsDirty = false;
            }
        }

        public void SaveDataToDocument()
        {
            if (IsMapDocNotNull())
            {
                NSString creator = textBoxCreator.Text;
                NSString organization =textBoxOrganization.Text;
                NSMutableArray keywords = new NSMutableArray();
                keywords.Init();
                foreach (object item in listBoxKeywords.Items)
                {
                    // Only string items are copied into the keyword array; the dates and revision
                    // number are not written back.
                    if (item != null && item is string)
                    {
                        keywords.AddObject((NSString)((string)item));
                    }
                }

                NSString comments = textBoxComments.Text;
                GetMapsDoc().PublicSetDocumentMetaDataWithCreatorOrganizationKeywordsComments(creator, organization, keywords, comments);
            }
            // Cleared even when there is no document to save to.
            IsDirty = false;

        }



        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveDataToDocument();
        }

        private void buttonAddComment_Click(object sender, EventArgs e)
        {
            string keyword = textBoxKeyword.Text;
            if (!string.IsNullOrEmpty(keyword))
            {
                // Empty text and duplicates are ignored, so a keyword appears at most once; the
                // keyword box keeps its text after adding.
                if (!listBoxKeywords.Items.Contains(keyword))
                {
                    listBoxKeywords.Items.Add(keyword);
                    IsDirty = true;
                }
            }
        }

        private void buttonRemoveKeyword_Click(object sender, EventArgs e)
        {
            if (listBoxKeywords.SelectedItem != null)
            {
                listBoxKeywords.Items.Remove(listBoxKeywords.SelectedItem);
                IsDirty = true;
            }
        }

        private void listBoxKeywords_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while a keyword is selected; SelectedIndex is -1 when nothing
            // is.
            if (listBoxKeywords.SelectedIndex == -1)
            {
                buttonRemoveKeyword.Enabled = false;
            }
            else
            {
                if (!buttonRemoveKeyword.Enabled)
                    buttonRemoveKeyword.Enabled = true;
            }
        }

        bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            set 
            { 
                // The reset button is switched on and off together with the flag, so it tracks
                // unsaved edits.
                if (_isDirty != value)
                {
                    _isDirty = value;
                    buttonReset.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Shared by the creator, organization and comments boxes, so typing in any of them marks
        /// the panel dirty; the keyword entry box is not wired to it.
        /// </summary>
        private void textBoxComments_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Discards edits by reloading from the document; the extra clear covers the case with
            // no document, where the load does nothing.
            LoadDataFromDocument();
            IsDirty = false;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentMetadataPanel));
            this.textBoxCreator = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxOrganization = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listBoxKeywords = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxComments = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelRevisionNumber = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelCreationDate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelLastSaveDate = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.labelCreationTime = new System.Windows.Forms.Label();
            this.textBoxKeyword = new System.Windows.Forms.TextBox();
            this.buttonAddKeyword = new System.Windows.Forms.Button();
            this.buttonRemoveKeyword = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxCreator
            // 
            resources.ApplyResources(this.textBoxCreator, "textBoxCreator");
            this.textBoxCreator.Name = "textBoxCreator";
            this.textBoxCreator.TextChanged += new System.EventHandler(this.textBoxComments_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxOrganization
            // 
            resources.ApplyResources(this.textBoxOrganization, "textBoxOrganization");
            this.textBoxOrganization.Name = "textBoxOrganization";
            this.textBoxOrganization.TextChanged += new System.EventHandler(this.textBoxComments_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listBoxKeywords
            // 
            this.listBoxKeywords.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxKeywords, "listBoxKeywords");
            this.listBoxKeywords.Name = "listBoxKeywords";
            this.listBoxKeywords.SelectedIndexChanged += new System.EventHandler(this.listBoxKeywords_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxComments
            // 
            resources.ApplyResources(this.textBoxComments, "textBoxComments");
            this.textBoxComments.Name = "textBoxComments";
            this.textBoxComments.TextChanged += new System.EventHandler(this.textBoxComments_TextChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // labelRevisionNumber
            // 
            resources.ApplyResources(this.labelRevisionNumber, "labelRevisionNumber");
            this.labelRevisionNumber.Name = "labelRevisionNumber";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // labelCreationDate
            // 
            resources.ApplyResources(this.labelCreationDate, "labelCreationDate");
            this.labelCreationDate.Name = "labelCreationDate";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // labelLastSaveDate
            // 
            resources.ApplyResources(this.labelLastSaveDate, "labelLastSaveDate");
            this.labelLastSaveDate.Name = "labelLastSaveDate";
            // 
            // buttonReset
            // 
            this.buttonReset.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelCreationTime
            // 
            resources.ApplyResources(this.labelCreationTime, "labelCreationTime");
            this.labelCreationTime.Name = "labelCreationTime";
            // 
            // textBoxKeyword
            // 
            resources.ApplyResources(this.textBoxKeyword, "textBoxKeyword");
            this.textBoxKeyword.Name = "textBoxKeyword";
            // 
            // buttonAddKeyword
            // 
            resources.ApplyResources(this.buttonAddKeyword, "buttonAddKeyword");
            this.buttonAddKeyword.Name = "buttonAddKeyword";
            this.buttonAddKeyword.UseVisualStyleBackColor = true;
            this.buttonAddKeyword.Click += new System.EventHandler(this.buttonAddComment_Click);
            // 
            // buttonRemoveKeyword
            // 
            resources.ApplyResources(this.buttonRemoveKeyword, "buttonRemoveKeyword");
            this.buttonRemoveKeyword.Name = "buttonRemoveKeyword";
            this.buttonRemoveKeyword.UseVisualStyleBackColor = true;
            this.buttonRemoveKeyword.Click += new System.EventHandler(this.buttonRemoveKeyword_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonRemoveKeyword);
            this.Controls.Add(this.buttonAddKeyword);
            this.Controls.Add(this.textBoxKeyword);
            this.Controls.Add(this.labelCreationTime);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.labelLastSaveDate);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelCreationDate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelRevisionNumber);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxComments);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.listBoxKeywords);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxOrganization);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxCreator);
            this.Name = "DocumentMetadataPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TextBox textBoxCreator;
        private Label label1;
        private TextBox textBoxOrganization;
        private Label label2;
        private ListBox listBoxKeywords;
        private Label label3;
        private Label label4;
        private TextBox textBoxComments;
        private Label label5;
        private Label labelRevisionNumber;
        private Label label6;
        private Label labelCreationDate;
        private Label label7;
        private Label labelLastSaveDate;
        private Button buttonReset;
        private Label labelCreationTime;
        private TextBox textBoxKeyword;
        private Button buttonAddKeyword;
        private Button buttonRemoveKeyword;

    }
}
