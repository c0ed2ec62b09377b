/*
 * Shows and edits a document's screenplay page-break settings: three checkboxes and two texts each
 * for dialogue and scene breaks. UpdateUI copies every setting from the document into the controls
 * while isUpdating is set. Each control's change handler writes its single setting through the
 * matching document setter and then calls UpdateUI. Because the handlers are already attached
 * whenever the controls are filled, that flag is what keeps each fill from writing values back
 * into the document.
 */
using MineTro.GUI;
using ZendeRel.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
	
	/// <summary>
	/// Settings panel for screenplay page-break options: continuation markers for dialogue and
	/// scenes and the texts printed at the bottom and top of a page.
	/// </summary>
	public class DocumentScreenwriterSettingsPanel : BasePanel
	{
		/// <summary>
		/// Are we updating the UI right now?
		/// </summary>
		bool isUpdating = false;
		
		/// <summary>
		/// Builds and wires the controls only; no document value is read until the handle exists.
		/// </summary>
		public DocumentScreenwriterSettingsPanel(IUIContext context) : base(context)
		{
			InitializeComponent();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Fills the controls once the handle exists, which is after InitializeComponent has
			// wired the handlers.
			UpdateUI();
		}
		
		/// <summary>
		/// Reads each setting fresh from the document on every call, so a single change is followed
		/// by a reload of all ten controls and the scene-number checkbox label.
		/// </summary>
		public void UpdateUI()
		{
			// Set before any control is written so the change handlers below skip echoing these
			// values back into the document; reset in finally so an exception cannot leave every
			// handler muted.
			isUpdating = true;
			try {
				// With no document loaded the controls keep whatever they showed last.
				if (IsMapDocNotNull()) {
					checkboxDialogBreaksAutomaticCharContinued.Checked = GetMapsDoc().IsSwDialogueAutoChar();
					checkboxDialogBreaksBottomPage.Checked = GetMapsDoc().IsSwDialogueBOPage();
					checkboxDialogBreaksTopNextPage.Checked = GetMapsDoc().IsSwDialogueTONPage();
					// The stored texts are cast from NSString to string for display.
					textboxDialogBreaksBottomPage.Text = (string)GetMapsDoc().SwDialogueBOPageText();
					textboxDialogBreaksTopNextPage.Text = (string)GetMapsDoc().SwDialogueTONPageText();
					checkboxSceneBreaksAutoContinuedNum.Checked = GetMapsDoc().IsSceneContNoSwitch();
					checkboxSceneBreaksBottomPage.Checked = GetMapsDoc().IsSwSceneBOPage();
					checkboxSceneBreaksTopNextPage.Checked = GetMapsDoc().IsSwSceneTONPage();
					textboxSceneBreaksBottomPage.Text = (string)GetMapsDoc().SwSceneBOPageText();
					textboxSceneBreaksTopNextPage.Text = (string)GetMapsDoc().SwSceneTONPageText();
					// The scene-number option is labelled from the scene bottom-of-page text, so
					// editing that text relabels the checkbox, e.g. text "MORE" gives "MORE (#)".
					checkboxSceneBreaksAutoContinuedNum.Text = string.Format("{0} (#)", textboxSceneBreaksBottomPage.Text);
				}
			} finally {
				isUpdating = false;
			}
		}
		/// <summary>
		/// Every handler below follows one rule: ignore changes made by UpdateUI, write the control
		/// value into the document, then reload all controls from the document. The reload runs
		/// with isUpdating set, so it cannot re-enter these handlers.
		/// </summary>
		void TextboxDialogBreaksBottomPageTextChanged(object sender, EventArgs e)
		{
			// TextChanged fires on every edit, so the document is written and the whole panel
			// reloaded once per character typed.
			if (!isUpdating && IsMapDocNotNull()) {
				// The text box string is converted to NSString before it is stored.
				GetMapsDoc().PublicSetSwDialogueBOPageText((GNUstep.Foundation.NSString)textboxDialogBreaksBottomPage.Text);
				UpdateUI();
			}
		}
		void TextboxDialogBreaksTopNextPageTextChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetSwDialogueTONPageText((GNUstep.Foundation.NSString)textboxDialogBreaksTopNextPage.Text);
				UpdateUI();
			}
		}
		void TextboxSceneBreaksBottomPageTextChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				// Storing this text also relabels the scene-number checkbox on the reload that
				// follows.
				GetMapsDoc().PublicSetSwSceneBOPageText((GNUstep.Foundation.NSString)textboxSceneBreaksBottomPage.Text);
				UpdateUI();
			}
		}
		void TextboxSceneBreaksTopNextPageTextChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetSwSceneTONPageText((GNUstep.Foundation.NSString)textboxSceneBreaksTopNextPage.Text);
				UpdateUI();
			}
		}

		void CheckboxDialogBreaksBottomPageCheckedChanged(object sender, EventArgs e)
		{
			// Each checkbox handler passes its Checked state, true or false, straight to the
			// matching document flag.
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetIsSwDialogueBOPage(checkboxDialogBreaksBottomPage.Checked);
				UpdateUI();
			}
		}
		void CheckboxDialogBreaksTopNextPageCheckedChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetIsSwDialogueTONPage(checkboxDialogBreaksTopNextPage.Checked);
				UpdateUI();
			}
		}
		void CheckboxDialogBreaksAutomaticCharContinuedCheckedChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetIsSwDialogueAutoChar(checkboxDialogBreaksAutomaticCharContinued.Checked);
				UpdateUI();
			}
		}
		void CheckboxSceneBreaksBottomPageCheckedChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetIsSwSceneBOPage(checkboxSceneBreaksBottomPage.Checked);
				UpdateUI();
			}
		}
		void CheckboxSceneBreaksTopNextPageCheckedChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				GetMapsDoc().PublicSetIsSwSceneTONPage(checkboxSceneBreaksTopNextPage.Checked);
				UpdateUI();
			}
		}
		void CheckboxSceneBreaksAutoContinuedNumCheckedChanged(object sender, EventArgs e)
		{
			if (!isUpdating && IsMapDocNotNull()) {
				// Toggling this box changes the stored flag but not its label, which only follows
				// the scene bottom-of-page text.
				GetMapsDoc().PublicSetIsSwSceneContNoSwitch(checkboxSceneBreaksAutoContinuedNum.Checked);
				UpdateUI();
			}
		}

		#region IDispose

		/// <summary>
		/// Disposes the designer container only on explicit disposal and when it is set, and always
		/// passes the call on to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentScreenwriterSettingsPanel));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textboxSceneBreaksTopNextPage = new System.Windows.Forms.TextBox();
			this.textboxSceneBreaksBottomPage = new System.Windows.Forms.TextBox();
			this.checkboxSceneBreaksAutoContinuedNum = new System.Windows.Forms.CheckBox();
			this.checkboxSceneBreaksTopNextPage = new System.Windows.Forms.CheckBox();
			this.checkboxSceneBreaksBottomPage = new System.Windows.Forms.CheckBox();
			this.checkboxDialogBreaksBottomPage = new System.Windows.Forms.CheckBox();
			this.checkboxDialogBreaksTopNextPage = new System.Windows.Forms.CheckBox();
			this.checkboxDialogBreaksAutomaticCharContinued = new System.Windows.Forms.CheckBox();
			this.textboxDialogBreaksBottomPage = new System.Windows.Forms.TextBox();
			this.textboxDialogBreaksTopNextPage = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox2
			//
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.textboxSceneBreaksTopNextPage);
			this.groupBox2.Controls.Add(this.textboxSceneBreaksBottomPage);
			this.groupBox2.Controls.Add(this.checkboxSceneBreaksAutoContinuedNum);
			this.groupBox2.Controls.Add(this.checkboxSceneBreaksTopNextPage);
			this.groupBox2.Controls.Add(this.checkboxSceneBreaksBottomPage);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			//
			// textboxSceneBreaksTopNextPage
			//
			resources.ApplyResources(this.textboxSceneBreaksTopNextPage, "textboxSceneBreaksTopNextPage");
			this.textboxSceneBreaksTopNextPage.Name = "textboxSceneBreaksTopNextPage";
			this.textboxSceneBreaksTopNextPage.TextChanged += new System.EventHandler(this.TextboxSceneBreaksTopNextPageTextChanged);
			//
			// textboxSceneBreaksBottomPage
			//
			resources.ApplyResources(this.textboxSceneBreaksBottomPage, "textboxSceneBreaksBottomPage");
			this.textboxSceneBreaksBottomPage.Name = "textboxSceneBreaksBottomPage";
			this.textboxSceneBreaksBottomPage.TextChanged += new System.EventHandler(this.TextboxSceneBreaksBottomPageTextChanged);
			//
			// checkboxSceneBreaksAutoContinuedNum
			//
			resources.ApplyResources(this.checkboxSceneBreaksAutoContinuedNum, "checkboxSceneBreaksAutoContinuedNum");
			this.checkboxSceneBreaksAutoContinuedNum.Name = "checkboxSceneBreaksAutoContinuedNum";
			this.checkboxSceneBreaksAutoContinuedNum.UseVisualStyleBackColor = true;
			this.checkboxSceneBreaksAutoContinuedNum.CheckedChanged += new System.EventHandler(this.CheckboxSceneBreaksAutoContinuedNumCheckedChanged);
			//
			// checkboxSceneBreaksTopNextPage
			//
			resources.ApplyResources(this.checkboxSceneBreaksTopNextPage, "checkboxSceneBreaksTopNextPage");
			this.checkboxSceneBreaksTopNextPage.Name = "checkboxSceneBreaksTopNextPage";
			this.checkboxSceneBreaksTopNextPage.UseVisualStyleBackColor = true;
			this.checkboxSceneBreaksTopNextPage.CheckedChanged += new System.EventHandler(this.CheckboxSceneBreaksTopNextPageCheckedChanged);
			//
			// checkboxSceneBreaksBottomPage
			//
			resources.ApplyResources(this.checkboxSceneBreaksBottomPage, "checkboxSceneBreaksBottomPage");
			this.checkboxSceneBreaksBottomPage.Name = "checkboxSceneBreaksBottomPage";
			this.checkboxSceneBreaksBottomPage.UseVisualStyleBackColor = true;
			this.checkboxSceneBreaksBottomPage.CheckedChanged += new System.EventHandler(this.CheckboxSceneBreaksBottomPageCheckedChanged);
			//
			// checkboxDialogBreaksBottomPage
			//
			resources.ApplyResources(this.checkboxDialogBreaksBottomPage, "checkboxDialogBreaksBottomPage");
			this.checkboxDialogBreaksBottomPage.Name = "checkboxDialogBreaksBottomPage";
			this.checkboxDialogBreaksBottomPage.UseVisualStyleBackColor = true;
			this.checkboxDialogBreaksBottomPage.CheckedChanged += new System.EventHandler(this.CheckboxDialogBreaksBottomPageCheckedChanged);
			//
			// checkboxDialogBreaksTopNextPage
			//
			resources.ApplyResources(this.checkboxDialogBreaksTopNextPage, "checkboxDialogBreaksTopNextPage");
			this.checkboxDialogBreaksTopNextPage.Name = "checkboxDialogBreaksTopNextPage";
			this.checkboxDialogBreaksTopNextPage.UseVisualStyleBackColor = true;
			this.checkboxDialogBreaksTopNextPage.CheckedChanged += new System.EventHandler(this.CheckboxDialogBreaksTopNextPageCheckedChanged);
			//
			// checkboxDialogBreaksAutomaticCharContinued
			//
			resources.ApplyResources(this.checkboxDialogBreaksAutomaticCharContinued, "checkboxDialogBreaksAutomaticCharContinued");
			this.checkboxDialogBreaksAutomaticCharContinued.Name = "checkboxDialogBreaksAutomaticCharContinued";
			this.checkboxDialogBreaksAutomaticCharContinued.UseVisualStyleBackColor = true;
			this.checkboxDialogBreaksAutomaticCharContinued.CheckedChanged += new System.EventHandler(this.CheckboxDialogBreaksAutomaticCharContinuedCheckedChanged);
			//
			// textboxDialogBreaksBottomPage
			//
			resources.ApplyResources(this.textboxDialogBreaksBottomPage, "textboxDialogBreaksBottomPage");
			this.textboxDialogBreaksBottomPage.Name = "textboxDialogBreaksBottomPage";
			this.textboxDialogBreaksBottomPage.TextChanged += new System.EventHandler(this.TextboxDialogBreaksBottomPageTextChanged);
			//
			// textboxDialogBreaksTopNextPage
			//
			resources.ApplyResources(this.textboxDialogBreaksTopNextPage, "textboxDialogBreaksTopNextPage");
			this.textboxDialogBreaksTopNextPage.Name = "textboxDialogBreaksTopNextPage";
			this.textboxDialogBreaksTopNextPage.TextChanged += new System.EventHandler(this.TextboxDialogBreaksTopNextPageTextChanged);
			//
			// groupBox1
			//
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.textboxDialogBreaksTopNextPage);
			this.groupBox1.Controls.Add(this.textboxDialogBreaksBottomPage);
			this.groupBox1.Controls.Add(this.checkboxDialogBreaksAutomaticCharContinued);
			this.groupBox1.Controls.Add(this.checkboxDialogBreaksTopNextPage);
			this.groupBox1.Controls.Add(this.checkboxDialogBreaksBottomPage);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			// $this
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "DocumentScreenwriterSettingsPanel";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Holds the scene-break controls; groupBox1 holds the dialogue ones.
		/// </summary>
		System.Windows.Forms.GroupBox groupBox2;
		System.Windows.Forms.TextBox textboxSceneBreaksTopNextPage;
		System.Windows.Forms.TextBox textboxSceneBreaksBottomPage;
		System.Windows.Forms.CheckBox checkboxSceneBreaksAutoContinuedNum;
		System.Windows.Forms.CheckBox checkboxSceneBreaksTopNextPage;
		System.Windows.Forms.CheckBox checkboxSceneBreaksBottomPage;
		System.Windows.Forms.CheckBox checkboxDialogBreaksBottomPage;
		System.Windows.Forms.CheckBox checkboxDialogBreaksTopNextPage;
		System.Windows.Forms.CheckBox checkboxDialogBreaksAutomaticCharContinued;
		System.Windows.Forms.TextBox textboxDialogBreaksBottomPage;
		System.Windows.Forms.TextBox textboxDialogBreaksTopNextPage;
		System.Windows.Forms.GroupBox groupBox1;
		IContainer components = null;

		#endregion
	}

}
