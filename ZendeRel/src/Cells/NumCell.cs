/*
 * Edits a nullable decimal inside a grid cell through a borderless NumTextBox that the cell hands
 * out as its editing control. Values move between the cell and the box through EditingControlValue
 * and EditingDecimal, which read and write the box's Value. Enter reaching the cell starts
 * editing. Inside the box, Enter stops editing and Escape cancels it, and both keys are marked
 * handled. Alignment set on the cell is copied onto the box's text alignment, which defaults to
 * right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZendeRel.Controls;

namespace ZendeRel.Cells
{
    public class NumCell : StringCell
    {
        private NumTextBox textBox;

        public NumCell()
        {
            textBox = new NumTextBox();
            textBox.BorderStyle = BorderStyle.None;
            textBox.Margin = new Padding(0);

            textBox.KeyDown += text_KeyDown;
            textBox.ValueChanged += textBox_ValueChanged;

            // Setting this through the overridden property also sets the box's TextAlign to Right.
            HorizontalAlignment = StringAlignment.Far;
            EditorType = EditorType.Bulk;
        }

        public virtual BorderStyle BorderStyle
        {
            get { return textBox.BorderStyle; }
            set { textBox.BorderStyle = value; }
        }

        public override StringAlignment HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment;
            }
            set
            {
                base.HorizontalAlignment = value;
                // Near and any other value fall to Left; for example Far gives Right and Center
                // gives Center.
                switch (HorizontalAlignment)
                {
                    case StringAlignment.Center:
                        textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                        break;

                    case StringAlignment.Far:
                        textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                        break;

                    default:
                        textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                        break;
                }
            }
        }

        public virtual decimal? EditingDecimal 
        {
            get { return textBox.Value; }
            set { textBox.Value = value; }
        }

        public override Control EditingControl
        {
            get 
            {
                return textBox;  

            }
        }

        public NumTextBox NumEditor
        { get { return textBox; } } 

        public override object EditingControlValue
        {
            get
            {
                return EditingDecimal;
            }
            // Accepts null, a decimal, or anything Convert.ToDecimal handles. ArgumentException,
            // FormatException and InvalidCastException become null here; other conversion exceptions reach the caller.
            set
            {
                if (value == null)
                { 
                    EditingDecimal = null;
                    return;
                }

                // A boxed decimal matches this test and is stored without conversion; an int 7
                // goes on to Convert.ToDecimal and becomes 7.
                if (value is decimal?)
                {
                    EditingDecimal = (decimal?)value;
                    return;
                }

                try
                {
                    EditingDecimal = Convert.ToDecimal(value);
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException)
                {
                    EditingDecimal = null;
                }
            }
        }

        public override bool ProcessDialogKey(CellKeyEventArgs e) 
        {
            if (e.KeyData == Keys.Return)
            {
                // Returning true marks the key as consumed, so the base handling does not also act
                // on Enter.
                StartEditing(e);
                return true; 
            }

            return base.ProcessDialogKey(e);
        }

        private void textBox_ValueChanged(object sender, EventArgs e)
        {
            
        }

        private void text_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Handled stops the text box from processing the key itself after editing
                    // stops.
                    e.Handled = true;
                    StopEditing();
                    break;

                case Keys.Escape:
                    e.Handled = true;
                    CancelEditing();
                    break;
            }
        }
    }
}
