/*
 * Pairs a month-view calendar with a time editor in one popup and keeps both on the same DateTime.
 * Each control's change handler pushes its value into the other. SelectedDateTime reads and writes
 * the month view. While the setter writes the month view, the _updatingMonthView flag is set, so
 * the month view's handler skips SelectedDateTimeChanged and the setter raises it once itself.
 * EnableTimeEditing decides whether the time editor is shown and how large the popup is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZendeRel.Controls;

namespace ZendeRel.Controls
{
    public class DateTimePickerPopup : UserControl
    {
        public DateTimePickerPopup()
        {
            // The controls must exist before the handlers below can be attached to them.
            InitializeComponent();

            dateTimePickerMonthView.SelectedDateTimeChanged += new EventHandler(dateTimePickerMonthView_SelectedDateTimeChanged);
            timeEditor.ValueChanged += new EventHandler(timeEditor_ValueChanged);
            // The field already defaults to false, but the setter still applies the size, so the
            // popup starts at the month view's size with the editor hidden.
            EnableTimeEditing = false;
        }

        private void timeEditor_ValueChanged(object sender, EventArgs e)
        {
            // The comparison stops the month view and the time editor from updating each other in
            // an endless loop.
            if(SelectedDateTime != timeEditor.Value)
                SelectedDateTime = timeEditor.Value;
        }

        private void dateTimePickerMonthView_SelectedDateTimeChanged(object sender, EventArgs e)
        {
            // Setting the editor fires timeEditor_ValueChanged, which then compares the editor's
            // value against the month view before writing back.
            if (timeEditor.Value != dateTimePickerMonthView.SelectedDateTime)
                timeEditor.Value = dateTimePickerMonthView.SelectedDateTime;
            // A change made through the SelectedDateTime setter is skipped here, because the
            // setter raises the event itself after the write. A date picked in the calendar raises
            // it here.
            if (!_updatingMonthView && selectedDateTimeChanged != null)
                selectedDateTimeChanged(this, EventArgs.Empty);
        }

        public DateTime SelectedDateTime
        {
            get
            {
                return dateTimePickerMonthView.SelectedDateTime;
            }
            set
            {
                // Trace of an edit in the time editor: timeEditor_ValueChanged calls this setter,
                // which sets the flag and writes the month view. The month view's handler copies
                // the value to the editor only if it differs, and skips the event. This setter
                // then raises it once.
                if (dateTimePickerMonthView.SelectedDateTime != value)
                {
                    _updatingMonthView = true;
                    // The finally clears the flag even if the month view throws, so later calendar
                    // picks still raise the event.
                    try
                    {
                        dateTimePickerMonthView.SelectedDateTime = value;
                    }
                    finally
                    {
                        _updatingMonthView = false;
                    }
                    // The event is raised only on a real change, which also ends the mutual update
                    // between the two controls.
                    if (selectedDateTimeChanged != null)
                        selectedDateTimeChanged(this, EventArgs.Empty);
                }
            }
        }

        private bool _updatingMonthView;
        /// <summary>
        /// Backing delegate for the event below. The Synchronized accessors lock on the instance
        /// while adding or removing handlers.
        /// </summary>
        private EventHandler selectedDateTimeChanged;
        public event EventHandler SelectedDateTimeChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                selectedDateTimeChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                selectedDateTimeChanged -= value;
            }
        }

        
         bool _enableTimeEditing;

        /// <summary>
        /// 時刻入力有効に設定された場合はtrue、無効な場合はfalse
        /// </summary>
        public bool EnableTimeEditing
        {
            get
            {
                return _enableTimeEditing;
            }
            // Size and visibility are applied even when the value is unchanged, so setting it
            // again re-sizes the popup.
            set
            {
                if (_enableTimeEditing != value)
                {
                    _enableTimeEditing = value;
                }
                if(_enableTimeEditing)
                {
                    // 245x175 matches the designer size, which leaves room for the time editor at
                    // x=175.
                    this.Size = new Size(245, 175);
                }
                else
                {
                    // Without time editing the popup shrinks to the month view alone.
                    this.Size = dateTimePickerMonthView.Size;
                }
                // The editor's visibility follows the flag on every set, together with the size.
                timeEditor.Visible = _enableTimeEditing;
            }
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are disposed here. Child controls are handled by
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePickerMonthView = new FarsiLibrary.Win.Controls.FAMonthView();
            this.timeEditor = new ZendeRel.Controls.TimeEditor();
            this.SuspendLayout();
            // 
            // dateTimePickerMonthView
            // 
            this.dateTimePickerMonthView.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dateTimePickerMonthView.IsNull = false;
            this.dateTimePickerMonthView.Location = new System.Drawing.Point(3, 3);
            this.dateTimePickerMonthView.Name = "dateTimePickerMonthView";
            this.dateTimePickerMonthView.SelectedDateTime = new System.DateTime(2006, 9, 12, 14, 49, 26, 281);
            this.dateTimePickerMonthView.TabIndex = 1;
            this.dateTimePickerMonthView.Theme = FarsiLibrary.Win.Enums.ThemeTypes.Office2003;
            // 
            // timeEditor
            // 
            this.timeEditor.BackColor = System.Drawing.SystemColors.Window;
            this.timeEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeEditor.IsNull = false;
            this.timeEditor.Location = new System.Drawing.Point(175, 74);
            this.timeEditor.Name = "timeEditor";
            this.timeEditor.NullableValue = new System.DateTime(2006, 9, 12, 14, 15, 0, 0);
            this.timeEditor.ReadOnly = false;
            this.timeEditor.ShowSeconds = false;
            this.timeEditor.Size = new System.Drawing.Size(62, 25);
            this.timeEditor.TabIndex = 2;
            this.timeEditor.Value = new System.DateTime(2006, 9, 12, 14, 15, 0, 0);
            // 
            // DateTimePickerPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.timeEditor);
            this.Controls.Add(this.dateTimePickerMonthView);
            this.Name = "DateTimePickerPopup";
            this.Size = new System.Drawing.Size(245, 175);
            this.ResumeLayout(false);

        }

        #endregion

        private FarsiLibrary.Win.Controls.FAMonthView dateTimePickerMonthView;
        private TimeEditor timeEditor;
    }
}
