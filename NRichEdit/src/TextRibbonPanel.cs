/*
 * Lays out three ribbon bars, Font, Paragraph and Insert, whose items write style changes to the
 * attached TextView through the panel's properties. UpdateControls refreshes those items from the
 * view whenever the view's selection changes. While it pushes the view's values into the combos
 * and buttons, it sets ignoreChange, so the change events those writes raise are not sent back to
 * the view. Underline, strikeout and colour remember the last choice in their current fields even
 * without a view, so a split button's face can apply it again. Setting TextView moves the
 * SelectionChanged subscription and enables or disables every item.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ZendeRel.Controls;
using ZendeRel.DotNetBar;
using ZendeRel.Text;

namespace NRichEdit
{
    /// <summary>
    /// The ribbon tab of text formatting for a <see cref="TextView"/>: font, size, bold, italic,
    /// underline, strikeout, colour, paragraph alignment, picture and link. Its properties read
    /// and set the style at the view's selection; the controls follow the selection. The Current*
    /// properties are the underline, strikeout and colour last chosen, which a click on the face of
    /// their split buttons applies again.
    /// </summary>
    public class TextRibbonPanel : RibbonPanel
    {
        /// <summary>
        /// Offered sizes; the combo holds them as floats, and its edit box also accepts other
        /// values typed in.
        /// </summary>
        private static readonly float[] Sizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 };

        private TextView textView;
        /// <summary>
        /// True only inside UpdateControls; the change and click handlers do nothing while it is
        /// set.
        /// </summary>
        private bool ignoreChange;
        /// <summary>
        /// Both start at single, so the first click on the U or S face draws one line.
        /// </summary>
        private byte currentUnderline = 1, currentStrikeout = 1;
        /// <summary>
        /// The colour that the face of the colour button applies until another is picked.
        /// </summary>
        private Color currentTextColor = Color.Red;
        private readonly RibbonBar barFont = new RibbonBar(), barParagraph = new RibbonBar(), barInsert = new RibbonBar();
        private readonly ComboBoxItem comboFont = new ComboBoxItem(), comboSize = new ComboBoxItem();
        private readonly ButtonItem bBold, bItalic, bUnderline, bStrikeout, bLeft, bCenter, bRight, bJustify, bRemoveLink;
        private readonly NMPopupButtonItem bColor = new NMPopupButtonItem();

        public TextRibbonPanel()
        {
            comboFont.Name = "comboFont";
            comboFont.ComboBoxEx.Width = 140;
            foreach (string name in System.Drawing.FontFamily.Families.Select(f => f.Name).Distinct().OrderBy(n => n))
                comboFont.ComboBoxEx.Items.Add(name);
            comboFont.ComboBoxEx.SelectedIndexChanged += delegate
            {
                // SelectedItem is null while nothing is selected, e.g. after UpdateControls finds
                // no listed family.
                if (!ignoreChange && comboFont.SelectedItem != null) FontFamily = comboFont.SelectedItem.ToString();
            };
            comboSize.Name = "comboSize";
            comboSize.ComboBoxEx.Width = 50;
            foreach (float s in Sizes)
                comboSize.ComboBoxEx.Items.Add(s);
            // Choosing a listed size applies it; the Return key applies a size typed into the edit
            // box.
            comboSize.ComboBoxEx.SelectedIndexChanged += delegate { if (!ignoreChange) ApplySize(); };
            comboSize.ComboBoxEx.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Return) ApplySize(); };
            bBold = Button("bBold", "B", delegate { Bold = !Bold; });
            bItalic = Button("bItalic", "I", delegate { Italic = !Italic; });
            // A face applies the lines last chosen, single while none is.
            bUnderline = Lines("bUnderline", "U", delegate { CurrentUnderline = Math.Max(currentUnderline, (byte)1); }, delegate(byte b) { CurrentUnderline = b; });
            // As with underline, a face click after choosing None strikes out with a single line:
            // Math.Max(0, 1) = 1.
            bStrikeout = Lines("bStrikeout", "S", delegate { CurrentStrikeout = Math.Max(currentStrikeout, (byte)1); }, delegate(byte b) { CurrentStrikeout = b; });
            bColor.Name = "bColor";
            bColor.Text = "Colour";
            bColor.PopupType = ePopupType.Container;
            // A face click applies the remembered colour again; the drop-down part picks a new
            // one.
            bColor.Click += delegate { if (!ignoreChange) CurrentTextColor = currentTextColor; };
            // The picker is built each time the container loads, in HColorPopup.
            bColor.NMPopupContainerLoad += HColorPopup;
            barFont.Text = "Font";
            barFont.Items.AddRange(new BaseItem[] { comboFont, comboSize, bBold, bItalic, bUnderline, bStrikeout, bColor });
            bLeft = Button("bLeft", "Left", delegate { TextAlignment = TextAlignment.Left; });
            bCenter = Button("bCenter", "Center", delegate { TextAlignment = TextAlignment.Center; });
            bRight = Button("bRight", "Right", delegate { TextAlignment = TextAlignment.Right; });
            bJustify = Button("bJustify", "Justify", delegate { TextAlignment = TextAlignment.Justified; });
            barParagraph.Text = "Paragraph";
            barParagraph.Items.AddRange(new BaseItem[] { bLeft, bCenter, bRight, bJustify });
            // Refreshing afterwards disables Remove Link, since the selection no longer has a
            // link.
            bRemoveLink = Button("bRemoveLink", "Remove Link", delegate { textView.Link = null; UpdateControls(); });
            barInsert.Text = "Insert";
            // Picture reuses the menu's picture dialog; after the link dialog the controls are
            // refreshed so Remove Link follows the new link state.
            barInsert.Items.AddRange(new BaseItem[] {
                Button("bPicture", "Picture", delegate { TextMenuItem.InsertPicture(textView); }),
                Button("bLink", "Link", delegate { using (LinkWindow w = new LinkWindow()) w.ShowSetLink(textView); UpdateControls(); }),
                bRemoveLink });
            Controls.AddRange(new Control[] { barInsert, barParagraph, barFont });
            // With no view yet, this disables every item.
            UpdateControls();
        }

        private ButtonItem Button(string name, string text, EventHandler click)
        {
            ButtonItem b = new ButtonItem(name);
            b.Text = text;
            // Clicks are dropped while no view is attached and while UpdateControls is writing the
            // check marks.
            b.Click += delegate(object sender, EventArgs e) { if (!ignoreChange && textView != null) click(sender, e); };
            return b;
        }

        /// <summary>
        /// face runs on a click of the button itself; each of the three sub-items, named name plus
        /// None, Single or Double, passes 0, 1 or 2 to set.
        /// </summary>
        private ButtonItem Lines(string name, string text, EventHandler face, Action<byte> set)
        {
            ButtonItem b = Button(name, text, face);
            string[] names = { "None", "Single", "Double" };
            for (byte i = 0; i < 3; i++)
            {
                byte value = i;
                b.SubItems.Add(Button(name + names[i], names[i], delegate { set(value); }));
            }
            return b;
        }

        private void ApplySize()
        {
            float size;
            // Text that does not parse, or a size of zero or less, is ignored, e.g. "abc" or "0"
            // leaves the view's size as it is; parsing follows the current culture.
            if (float.TryParse(comboSize.ComboBoxEx.Text, out size) && size > 0)
                EmSize = size;
        }

        private void HColorPopup(object sender, EventArgs e)
        {
            // A fresh picker starts on the view's colour, or on the remembered one when no view is
            // attached.
            ColorPicker picker = new ColorPicker();
            picker.SelectedColor = textView != null ? textView.TextColor : currentTextColor;
            picker.SelectedColorChanged += delegate(object s, ColorEventArgs ce)
            {
                // An empty colour from the picker is neither applied nor remembered.
                if (ce.Color != Color.Empty) CurrentTextColor = ce.Color;
            };
            // The container is sized to fit the picker exactly.
            bColor.PopupContainerControl.ClientSize = picker.Size;
            bColor.PopupContainerControl.Controls.Add(picker);
        }

        /// <summary>The view the panel formats; null disables it.</summary>
        public TextView TextView
        {
            get { return textView; }
            set
            {
                // Reassigning the same view does nothing, so its handler is not added twice.
                if (textView == value) return;
                // Unsubscribing stops the old view's selection changes from reaching this panel.
                if (textView != null)
                    textView.SelectionChanged -= HSelectionChanged;
                textView = value;
                if (textView != null)
                    textView.SelectionChanged += HSelectionChanged;
                // Enabled follows attachment; UpdateControls then sets every item's enabled state
                // to match.
                Enabled = textView != null;
                UpdateControls();
            }
        }

        private void HSelectionChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>Shows the style at the selection in the controls.</summary>
        private void UpdateControls()
        {
            // Items are enabled or disabled one by one as well as the panel; without a view
            // nothing is read.
            bool on = textView != null;
            foreach (RibbonBar bar in new[] { barFont, barParagraph, barInsert })
                foreach (BaseItem item in bar.Items)
                    item.Enabled = on;
            if (!on) return;
            try
            {
                // Set before writing the controls and cleared in finally even if a read from the
                // view throws, so later user changes are not lost.
                ignoreChange = true;
                bBold.Checked = Bold;
                bItalic.Checked = Italic;
                bUnderline.Checked = textView.Underline != 0;
                bStrikeout.Checked = textView.Strikeout != 0;
                TextAlignment a = TextAlignment;
                // Natural alignment is shown as Left; at most one of the four buttons ends up
                // checked.
                bLeft.Checked = a == TextAlignment.Left || a == TextAlignment.Natural;
                bCenter.Checked = a == TextAlignment.Center;
                bRight.Checked = a == TextAlignment.Right;
                bJustify.Checked = a == TextAlignment.Justified;
                // Remove Link is enabled only while the selection carries a link.
                bRemoveLink.Enabled = textView.Link != null;
                // FindStringExact gives -1 when the selection's family is not in the list.
                comboFont.SelectedIndex = comboFont.ComboBoxEx.FindStringExact(FontFamily);
                // Writing Text rather than an index also shows sizes outside the list, e.g. 13.
                comboSize.ComboBoxEx.Text = EmSize.ToString();
            }
            finally { ignoreChange = false; }
        }

        public bool Bold
        {
            get { return textView != null && textView.Bold; }
            // Besides setting the view, the button's check mark is updated straight away.
            set { if (textView != null) { textView.Bold = value; bBold.Checked = value; } }
        }

        public bool Italic
        {
            get { return textView != null && textView.Italic; }
            set { if (textView != null) { textView.Italic = value; bItalic.Checked = value; } }
        }

        /// <summary>The underline last chosen (0 none, 1 single, 2 double); setting it underlines the selection.</summary>
        public byte CurrentUnderline
        {
            get { return currentUnderline; }
            set
            {
                currentUnderline = value;
                // The choice is remembered even without a view; with one, the button is checked
                // for single or double and cleared for none.
                if (textView != null) { textView.Underline = value; bUnderline.Checked = value != 0; }
            }
        }

        /// <summary>The strikeout last chosen (0 none, 1 single, 2 double); setting it strikes out the selection.</summary>
        public byte CurrentStrikeout
        {
            get { return currentStrikeout; }
            set
            {
                currentStrikeout = value;
                if (textView != null) { textView.Strikeout = value; bStrikeout.Checked = value != 0; }
            }
        }

        /// <summary>The text colour last chosen; setting it colours the selection.</summary>
        public Color CurrentTextColor
        {
            get { return currentTextColor; }
            set
            {
                currentTextColor = value;
                // The colour button has no checked state, so only the view changes.
                if (textView != null) textView.TextColor = value;
            }
        }

        public float EmSize
        {
            // Without a view the getters give defaults: TextStyle.DefaultEmSize here, 0 for
            // kerning and baseline, the system default font's family, and Natural alignment.
            get { return textView != null ? textView.EmSize : TextStyle.DefaultEmSize; }
            set { if (textView != null) textView.EmSize = value; }
        }

        public float Kerning
        {
            // Kerning and BaseLine have no controls on the panel and pass straight through to the
            // view.
            get { return textView != null ? textView.Kerning : 0; }
            set { if (textView != null) textView.Kerning = value; }
        }

        public float BaseLine
        {
            get { return textView != null ? textView.BaseLine : 0; }
            set { if (textView != null) textView.BaseLine = value; }
        }

        public string FontFamily
        {
            get { return textView != null ? textView.FontFamily : SystemFonts.DefaultFont.FontFamily.Name; }
            set { if (textView != null) textView.FontFamily = value; }
        }

        public TextAlignment TextAlignment
        {
            get { return textView != null ? textView.TextAlignment : TextAlignment.Natural; }
            set
            {
                // Without a view nothing happens; otherwise the controls are refreshed so the
                // alignment buttons move their check mark.
                if (textView == null) return;
                textView.TextAlignment = value;
                UpdateControls();
            }
        }
    }
}
