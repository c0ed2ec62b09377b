/*
 * Wraps one checkbox that shows and sets a map document's automatic-checkbox flag; the document is
 * reached through an IUIContext given by SetContext. A user click writes the flag to the document
 * and then rereads it through UpdateUI, whose _isUpdating flag keeps that reread from writing
 * again. The control's own CheckedChanged event is raised on every checkbox change, whether from
 * the user or from code.
 */
namespace SyvoRa.Panels
{
    using GNUstep.Foundation;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class DocumentTaskCheckboxControl : UserControl
    {
        private CheckBox checkBox;
        private IUIContext _context;
        private bool _isUpdating;
        private IContainer components;

        public DocumentTaskCheckboxControl()
        {
            this.InitializeComponent();
            this.checkBox.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            // Replaces the designer text with the localized string from MsgStr.
            this.checkBox.Text = MsgStr.AutomaticCheckboxesInDocument;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._isUpdating)
            {
                // With no context or no document the click is not stored, and UpdateUI then leaves
                // the box as the user set it.
                if ((this._context != null) && (this._context.GetMapsDocument() != null))
                {
                    this._context.GetMapsDocument().PublicSetAutomaticCheckboxes(this.checkBox.Checked);
                }
                this.UpdateUI();
            }
            if (this.CheckedChanged != null)
            {
                this.CheckedChanged(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void HookUpGnuStepEvents()
        {
        }

        private void InitializeComponent()
        {
            this.checkBox = new CheckBox();
            base.SuspendLayout();
            this.checkBox.AutoSize = true;
            this.checkBox.BackColor = Color.Transparent;
            this.checkBox.Dock = DockStyle.Fill;
            this.checkBox.Location = new Point(0, 0);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new Size(0xcd, 0x1f);
            this.checkBox.TabIndex = 0;
            this.checkBox.Text = "Automatic Checkboxes in Document";
            this.checkBox.UseVisualStyleBackColor = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.checkBox);
            base.Name = "DocumentTaskCheckboxControl";
            base.Size = new Size(0xcd, 0x1f);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.UnhookGnuStepEvents();
            base.OnHandleDestroyed(e);
        }

        public event EventHandler CheckedChanged;

        public void SetContext(IUIContext context)
        {
            // Unhooking runs while the old context is still stored, and hooking runs only after
            // the new context is in place and the checkbox has been refreshed.
            if (this._context != null)
            {
                this.UnhookGnuStepEvents();
            }
            this._context = context;
            // A null context leaves the checkbox state unchanged, since UpdateUI reads nothing
            // without a document.
            this.UpdateUI();
            if (this._context != null)
            {
                this.HookUpGnuStepEvents();
            }
        }

        private void AutomaticCheckboxesChanged(NSNotification n)
        {
            if ((this._context != null) && (this._context.GetMapsDocument() != null))
            {
                id objA = n.Object();
                // Refreshes only when the notification's object is the document of the current
                // context.
                if ((objA != null) && (objA == this._context.GetMapsDocument()))
                {
                    this.UpdateUI();
                }
            }
        }

        private void UnhookGnuStepEvents()
        {
        }

        private void UpdateUI()
        {
            this._isUpdating = true;
            try
            {
                if ((this._context != null) && (this._context.GetMapsDocument() != null))
                {
                    bool flag = this._context.GetMapsDocument().AutomaticCheckBoxes();
                    this.checkBox.Checked = flag;
                }
            }
            finally
            {
                this._isUpdating = false;
            }
        }
    }
}
