/*
 * A popup menu button for choosing an outline numbering format, with one menu entry for each
 * OutlineFormat value followed by delete and delete-all entries. The button's own text shows a
 * one-character sample of the current format, and the OutlineFormat setter keeps it up to date.
 * Picking a format entry sets that property, which raises OutlineFormatChanged only when the value
 * actually changes; the two delete entries only raise DeleteClicked or DeleteAllClicked with this
 * button as sender.
 */
using System;
using DevComponents.DotNetBar;
using ZendeRel.DotNetBar;																			/*IMPORT_ZENDEREL*/
using ZendeRel;																						/*IMPORT_ZENDEREL*/
using MineTro.Datas;

namespace SyvoRa.Panels
{
    public class OutlineFormatButton : ZendeRel.DotNetBar.NMPopupButtonItem
    {
        OutlineFormat _outlineFormat; 

        public OutlineFormatButton()
        {
            // The setter does nothing when the value equals the field's current value, so the text
            // is also set directly below in case FormatNumeric is already the field's default.
            OutlineFormat = OutlineFormat.FormatNumeric; 
            this.Text = GetTextForFormat(OutlineFormat.FormatNumeric); 
            this.Style = eDotNetBarStyle.Office2007;
            this.PopupType = ePopupType.Menu;

            // Enum.GetValues returns the entries in the enum's declared order; each item's Tag
            // holds its format so item_Click can read it back.
            foreach (OutlineFormat format in Enum.GetValues(typeof(OutlineFormat)))
            {
                ButtonItem item = GetItemForFormat(format);
                item.Click += new EventHandler(item_Click);
                this.SubItems.Add(item);
            }
            {
                // The delete entries have no Tag and use their own handlers, so choosing them
                // never changes the format.
                ButtonItem deleteItem = new ButtonItem();
                deleteItem.Text = String.Format("- ({0})", MsgStr.Delete); // "- (delete)";
                deleteItem.Click += new EventHandler(deleteItem_Click);
                this.SubItems.Add(deleteItem);

                {
                    ButtonItem deleteAllItem = new ButtonItem();
                    deleteAllItem.Text = string.Format("- ({0})", MsgStr.DeleteAll); // "- (delete all)";
                    deleteAllItem.Click += new EventHandler(deleteAllItems_Click);
                    this.SubItems.Add(deleteAllItem);
                }
            }

        }

        void deleteAllItems_Click(object sender, EventArgs e)
        {
            if (DeleteAllClicked != null)
            {
                DeleteAllClicked(this, EventArgs.Empty); 
            }
        }

        private DevComponents.DotNetBar.ButtonItem GetItemForFormat(OutlineFormat format)
        {
            ButtonItem item = new ButtonItem();
            item.Tag = format;
            switch (format)
            {
                case Panels.OutlineFormat.FormatNumeric: 
                    item.Text = MsgStr.Numeric; 
                    break; 
                case Panels.OutlineFormat.FormatUpperCaseAlpha : 
                    item.Text = MsgStr.UpperCaseAlpha;  
                    break;
                case Panels.OutlineFormat.FormatLowerCaseAlpha: 
                    item.Text = MsgStr.LowerCaseAlpha; 
                    break;
                case Panels.OutlineFormat.FormatUpperCaseRoman: 
                    item.Text = MsgStr.UpperCaseRoman; 
                    break;
                case Panels.OutlineFormat.FormatLowerCaseRoman: 
                // Any value not named above also gets the lower-case Roman label.
                default:
                    item.Text = MsgStr.LowerCaseRoman; 
                    break; 
            }
            return item; 
        }

        void item_Click(object sender, EventArgs e)
        {
            if (sender != null && sender is ButtonItem)
            {
                ButtonItem item = sender as ButtonItem;
                // The exact type test skips any item whose Tag is missing or of another type.
                if (item.Tag != null && item.Tag.GetType() == typeof(OutlineFormat))
                {
                    // Choosing the format that is already selected changes nothing and raises no
                    // event.
                    OutlineFormat = (OutlineFormat)item.Tag;   
                }
            }
        }

        void deleteItem_Click(object sender, EventArgs e)
        {
            if (DeleteClicked != null)
            {
                DeleteClicked(this, EventArgs.Empty); 
            }
        }

        /// <summary>
        /// Raised from the OutlineFormat setter after Text has been updated, so handlers see the
        /// new label.
        /// </summary>
        public event EventHandler OutlineFormatChanged;
        public event EventHandler DeleteClicked; 
        public event EventHandler DeleteAllClicked; 

        public OutlineFormat OutlineFormat
        {
            get { return _outlineFormat; }
            set
            {
                if (_outlineFormat != value)
                {
                    _outlineFormat = value; 
                    this.Text = GetTextForFormat(value); 
                    if (OutlineFormatChanged != null)
                    {
                        OutlineFormatChanged(this, EventArgs.Empty); //notify.
                    }
                }
            }
        }

        /// <summary>
        /// Gives the short sample shown on the button itself, for example "B" for
        /// FormatUpperCaseAlpha, while the menu entries use the longer localized names from
        /// GetItemForFormat.
        /// </summary>
        private string GetTextForFormat(OutlineFormat format)
        {
            string setText = ""; 
            switch (format)
            {
                case Panels.OutlineFormat.FormatNumeric: 
                    setText = "2"; 
                    break; 
                case Panels.OutlineFormat.FormatUpperCaseAlpha : 
                    setText = "B";  
                    break;
                case Panels.OutlineFormat.FormatLowerCaseAlpha: 
                    setText = "b"; 
                    break;
                case Panels.OutlineFormat.FormatUpperCaseRoman: 
                    setText = "I"; 
                    break;
                case Panels.OutlineFormat.FormatLowerCaseRoman: 
                    setText = "i"; 
                    break; 
            }
            return setText; 
        }
    }
}
