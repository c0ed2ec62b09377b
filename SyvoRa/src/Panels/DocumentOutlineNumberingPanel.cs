/*
 * Shows and edits the current map document's outline numbering settings: ordering mode, outline
 * format, the level to which outline numbers run, and whether child numbers run top-down. Each
 * control's change handler writes its value into the document through a PublicSet call. UpdateUI
 * copies the document's values back into the controls while _isUpdating is set, so those writes do
 * not echo back. UpdateUI runs when the window handle is created, after an ordering mode change,
 * and when one of three registered GNUstep notifications names this panel's document.
 * RegisterGNUstep and UnregisterGNUstep add and remove the same handler on the shared observer
 * table, mirroring each other.
 */
namespace SyvoRa.Panels
{
    using GNUstep.Foundation;
    using MineTro.GUI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class DocumentOutlineNumberingPanel : BasePanel
    {
        private CheckBox checkBoxChildOutlineNumbersTopDown;
        private IContainer components;
        /// <summary>
        /// Set only while UpdateUI pushes document values into the controls; every change handler
        /// checks it so programmatic updates are not written back to the document.
        /// </summary>
        private bool _isUpdating;
        private Label label1;
        private Label label2;
        private Label label3;
        private NumericUpDown numericUpDownOutlineNumbersToLevel;
        private OutlineFormatPanel outlineFormatPanel;
        private OutlineNumberingModeControl outlineNumberingModeControl;

        public DocumentOutlineNumberingPanel(IUIContext context) : base(context)
        {
            this.InitializeComponent();
        }

        private void checkBoxChildOutlineNumbersTopDown_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._isUpdating)
            {
                base.GetMapsDoc().PublicSetChildOutlineNumberingTopDown(this.checkBoxChildOutlineNumbersTopDown.Checked);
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

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(DocumentOutlineNumberingPanel));
            this.label1 = new Label();
            this.outlineNumberingModeControl = new OutlineNumberingModeControl();
            this.checkBoxChildOutlineNumbersTopDown = new CheckBox();
            this.numericUpDownOutlineNumbersToLevel = new NumericUpDown();
            this.label2 = new Label();
            this.outlineFormatPanel = new OutlineFormatPanel();
            this.label3 = new Label();
            ((ISupportInitialize) this.numericUpDownOutlineNumbersToLevel).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.outlineNumberingModeControl, "outlineNumberingModeControl");
            this.outlineNumberingModeControl.Name = "outlineNumberingModeControl";
            this.outlineNumberingModeControl.OrderMode = ORDER_GRAPHICS.NO_AUTOMATIC_NUMBERING;
            this.outlineNumberingModeControl.OrderModeChanged += new EventHandler<OrderModeChangedEventArgs>(this.outlineNumberingModeControl1_OrderModeChanged);
            manager.ApplyResources(this.checkBoxChildOutlineNumbersTopDown, "checkBoxChildOutlineNumbersTopDown");
            this.checkBoxChildOutlineNumbersTopDown.Name = "checkBoxChildOutlineNumbersTopDown";
            this.checkBoxChildOutlineNumbersTopDown.UseVisualStyleBackColor = true;
            this.checkBoxChildOutlineNumbersTopDown.CheckedChanged += new EventHandler(this.checkBoxChildOutlineNumbersTopDown_CheckedChanged);
            manager.ApplyResources(this.numericUpDownOutlineNumbersToLevel, "numericUpDownOutlineNumbersToLevel");
            this.numericUpDownOutlineNumbersToLevel.Maximum = new decimal(new int[] { 0x3b, 0, 0, 0 });
            this.numericUpDownOutlineNumbersToLevel.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownOutlineNumbersToLevel.Name = "numericUpDownOutlineNumbersToLevel";
            this.numericUpDownOutlineNumbersToLevel.ValueChanged += new EventHandler(this.numericUpDownOutlineNumbersToLevel_ValueChanged);
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.outlineFormatPanel.BackgroundStyle.BackColor = Color.Transparent;
            this.outlineFormatPanel.BackgroundStyle.BorderBottomWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.BorderColor = Color.FromArgb(0x7f, 0x9d, 0xb9);
            this.outlineFormatPanel.BackgroundStyle.BorderLeftWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.BorderRightWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.BorderTopWidth = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingBottom = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingLeft = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingRight = 1;
            this.outlineFormatPanel.BackgroundStyle.PaddingTop = 1;
            this.outlineFormatPanel.LicenseKey = "YOUR-LICENSE-KEY";
            manager.ApplyResources(this.outlineFormatPanel, "outlineFormatPanel");
            this.outlineFormatPanel.Name = "outlineFormatPanel";
            this.outlineFormatPanel.OutlineFormat = null;
            this.outlineFormatPanel.OutlineFormatChanged += new EventHandler(this.outlineFormatPanel_OutlineFormatChanged);
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            manager.ApplyResources(this, "$this");
            base.Controls.Add(this.outlineFormatPanel);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.checkBoxChildOutlineNumbersTopDown);
            base.Controls.Add(this.numericUpDownOutlineNumbersToLevel);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.outlineNumberingModeControl);
            base.Controls.Add(this.label1);
            base.Name = "DocumentOutlineNumberingPanel";
            ((ISupportInitialize) this.numericUpDownOutlineNumbersToLevel).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void numericUpDownOutlineNumbersToLevel_ValueChanged(object sender, EventArgs e)
        {
            // The level is written only when it differs from what the document already holds, so a
            // value that already matches causes no document call.
            if (!(this._isUpdating || (base.GetMapsDoc().OutlineNumbersToLevel() == ((int) this.numericUpDownOutlineNumbersToLevel.Value))))
            {
                base.GetMapsDoc().PublicSetOutlineNumbersToLevel((int) this.numericUpDownOutlineNumbersToLevel.Value);
            }
        }

        private void outlineFormatPanel_OutlineFormatChanged(object sender, EventArgs e)
        {
            if (!this._isUpdating)
            {
                base.GetMapsDoc().PublicSetOutlineFormatSettings(this.outlineFormatPanel.GetOutlineFormat());
            }
        }

        private void outlineNumberingModeControl1_OrderModeChanged(object sender, OrderModeChangedEventArgs e)
        {
            // A selection of NO_AUTOMATIC_NUMBERING is never written to the document from here,
            // and nothing is done while no document is attached.
            if (!(this._isUpdating || (e.OrderMode == ORDER_GRAPHICS.NO_AUTOMATIC_NUMBERING)) && base.IsMapDocNotNull())
            {
                int orderMode = base.GetMapsDoc().OrderingMode();
                // The document is set only when its mode differs; UpdateUI then reloads all four
                // controls from the document.
                if (orderMode != ((int) e.OrderMode))
                {
                    base.GetMapsDoc().PublicSetOrderingMode((int) e.OrderMode);
                    this.UpdateUI();
                }
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Skipped in the designer so that design-time hosting does not query a document.
            if (!base.DesignMode)
            {
                this.UpdateUI();
            }
        }

        protected override void RegisterGNUstep()
        {
            base.RegisterGNUstep();
            // Each notification key gets OnSomethingChanged combined onto whatever delegate it
            // already holds, so other observers on the same key stay attached.
            ObjectiveCBridge.Observers["OutlineFormatSettingChangedNotification"] = (Action<NSNotification>) Delegate.Combine(ObjectiveCBridge.Observers["OutlineFormatSettingChangedNotification"], new Action<NSNotification>(this.OnSomethingChanged));
            ObjectiveCBridge.Observers["OutlineNumbersToLevelChangedNotification"] = (Action<NSNotification>) Delegate.Combine(ObjectiveCBridge.Observers["OutlineNumbersToLevelChangedNotification"], new Action<NSNotification>(this.OnSomethingChanged));
            ObjectiveCBridge.Observers["ChildOutlineNumbersTopDownChangedNotification"] = (Action<NSNotification>) Delegate.Combine(ObjectiveCBridge.Observers["ChildOutlineNumbersTopDownChangedNotification"], new Action<NSNotification>(this.OnSomethingChanged));
        }

        private void OnSomethingChanged(NSNotification n)
        {
            id objA = n.Object();
            // Only notifications whose object is this panel's own document refresh the controls; a
            // null object is ignored.
            if ((objA != null) && (objA == base.GetMapsDoc()))
            {
                this.UpdateUI();
            }
        }

        private void UpdateUI()
        {
            if (base.IsMapDocNotNull())
            {
                // The flag is cleared in finally, so a failing document getter cannot leave the
                // change handlers muted.
                this._isUpdating = true;
                try
                {
                    this.outlineNumberingModeControl.OrderMode = (ORDER_GRAPHICS) base.GetMapsDoc().OrderingMode();
                    this.outlineFormatPanel.SetOutlineFormat(base.GetMapsDoc().OutlineFormatSettings());
                    // NumericUpDown throws when Value is set outside its Minimum and Maximum, so
                    // the document's level must lie within the designer range.
                    this.numericUpDownOutlineNumbersToLevel.Value = (decimal) base.GetMapsDoc().OutlineNumbersToLevel();
                    this.checkBoxChildOutlineNumbersTopDown.Checked = base.GetMapsDoc().ChildOutlineNumberingTopDown();
                }
                finally
                {
                    this._isUpdating = false;
                }
            }
        }

        protected override void UnregisterGNUstep()
        {
            base.UnregisterGNUstep();
            // Delegate.Remove matches by target and method, so a newly built delegate for
            // OnSomethingChanged removes the one added in RegisterGNUstep.
            ObjectiveCBridge.Observers["OutlineFormatSettingChangedNotification"] = (Action<NSNotification>) Delegate.Remove(ObjectiveCBridge.Observers["OutlineFormatSettingChangedNotification"], new Action<NSNotification>(this.OnSomethingChanged));
            ObjectiveCBridge.Observers["OutlineNumbersToLevelChangedNotification"] = (Action<NSNotification>) Delegate.Remove(ObjectiveCBridge.Observers["OutlineNumbersToLevelChangedNotification"], new Action<NSNotification>(this.OnSomethingChanged));
            ObjectiveCBridge.Observers["ChildOutlineNumbersTopDownChangedNotification"] = (Action<NSNotification>) Delegate.Remove(ObjectiveCBridge.Observers["ChildOutlineNumbersTopDownChangedNotification"], new Action<NSNotification>(this.OnSomethingChanged));
        }
    }
}
