/*
 * Builds a drop-down menu of text commands that act on whichever TextView is attached, and
 * refreshes its check marks from the view's style each time the menu opens. Every item is made
 * through Item, which ignores clicks while no view is attached. The constructor's delegates
 * therefore read the textView field only at click time, and the view can be set or swapped after
 * construction. UpdateItems matches the font, size, line, colour and alignment sub-menus back to
 * the view by item text, so an item's label must equal the string the view's value formats to.
 * InsertPicture is shared with the ribbon panel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ZendeRel.Text;

namespace NRichEdit
{
    /// <summary>
    /// A menu of text commands bound to a <see cref="TextView"/>: clipboard, font, size, bold,
    /// italic, underline, strikeout, colour, paragraph alignment, picture and link.
    /// </summary>
    public class TextMenuItem : ButtonItem
    {
        /// <summary>
        /// Point sizes offered in the Size sub-menu. UpdateItems compares their ToString text with
        /// the view's EmSize, so a size such as 10.5 checks no item.
        /// </summary>
        private static readonly float[] Sizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 };
        /// <summary>
        /// Named colours listed after Automatic; each item's label is the colour's Name, such as
        /// "Red".
        /// </summary>
        private static readonly Color[] Colors = { Color.Black, Color.Gray, Color.Red, Color.Orange, Color.Green, Color.Blue, Color.Purple };

        private TextView textView;
        /// <summary>
        /// Kept as fields so UpdateItems can set their check marks and enabled state; the clipboard
        /// and picture items need no later update.
        /// </summary>
        private readonly ButtonItem bold, italic, fonts, sizes, underline, strikeout, colors, align, removeLink;

        public TextMenuItem()
        {
            Name = "TextMenuItem";
            Text = "Text";
            AutoExpandOnClick = true;
            SubItems.Add(Item("Cut", delegate { textView.Cut(); }));
            SubItems.Add(Item("Copy", delegate { textView.Copy(); }));
            SubItems.Add(Item("Paste", delegate { textView.Paste(); }));
            // BeginGroup on bold starts a separated group after the clipboard items.
            bold = Item("Bold", delegate { textView.Bold = !textView.Bold; });
            bold.BeginGroup = true;
            italic = Item("Italic", delegate { textView.Italic = !textView.Italic; });
            fonts = Item("Font", null);
            // Each family once and in order; Mono lists a family once per font file.
            foreach (string name in FontFamily.Families.Select(f => f.Name).Distinct().OrderBy(n => n))
            {
                // Each family name is both the label and the value set, so Check can match it
                // against the view's FontFamily.
                fonts.SubItems.Add(Item(name, delegate { textView.FontFamily = name; }));
            }
            sizes = Item("Size", null);
            foreach (float s in Sizes)
            {
                // Copying into a local gives each delegate its own size.
                float size = s;
                sizes.SubItems.Add(Item(s.ToString(), delegate { textView.EmSize = size; }));
            }
            underline = Lines("Underline", delegate(byte b) { textView.Underline = b; });
            strikeout = Lines("Strikeout", delegate(byte b) { textView.Strikeout = b; });
            colors = Item("Colour", null);
            // Automatic sets Color.Empty; PickColor opens the dialog on black for it.
            colors.SubItems.Add(Item("Automatic", delegate { textView.TextColor = Color.Empty; }));
            foreach (Color c in Colors)
            {
                Color color = c;
                colors.SubItems.Add(Item(c.Name, delegate { textView.TextColor = color; }));
            }
            colors.SubItems.Add(Item("More...", delegate { PickColor(); }));
            align = Item("Paragraph", null);
            // Natural has no item; UpdateItems shows it as Left.
            foreach (TextAlignment a in new[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Right, TextAlignment.Justified })
            {
                TextAlignment value = a;
                // The label is the enum name, e.g. "Justified", which Check compares against the
                // view's alignment name.
                align.SubItems.Add(Item(a.ToString(), delegate { textView.TextAlignment = value; }));
            }
            SubItems.AddRange(new BaseItem[] { bold, italic, fonts, sizes, underline, strikeout, colors, align });
            ButtonItem picture = Item("Insert Picture...", delegate { InsertPicture(textView); });
            picture.BeginGroup = true;
            SubItems.Add(picture);
            SubItems.Add(Item("Link...", delegate { using (LinkWindow w = new LinkWindow()) w.ShowSetLink(textView); }));
            removeLink = Item("Remove Link", delegate { textView.Link = null; });
            SubItems.Add(removeLink);
            // Check marks are recomputed on every opening, so they follow the selection without
            // listening to the view.
            PopupOpen += delegate { UpdateItems(); };
        }

        /// <summary>The view the commands act on; null disables the menu.</summary>
        public TextView TextView
        {
            get { return textView; }
            set
            {
                textView = value;
                // Detaching disables the whole menu; Show also refuses to open it without a view.
                Enabled = value != null;
            }
        }

        /// <summary>Opens the menu at a point of the control.</summary>
        public void Show(Control control, Point location)
        {
            if (textView == null) return;
            // location is in the control's client coordinates and is turned into a screen point
            // for Popup.
            Popup(control.PointToScreen(location));
        }

        private ButtonItem Item(string text, EventHandler click)
        {
            // The item name is the label without spaces and dots, e.g. "Insert Picture..." becomes
            // "InsertPicture".
            ButtonItem item = new ButtonItem(text.Replace(" ", "").Replace(".", ""));
            item.Text = text;
            if (click != null)
                item.Click += delegate(object sender, EventArgs e) { if (textView != null) click(sender, e); };
            return item;
        }

        private ButtonItem Lines(string text, Action<byte> set)
        {
            ButtonItem item = Item(text, null);
            string[] names = { "None", "Single", "Double" };
            // Indices 0, 1 and 2 are the values passed to set, matching the names None, Single and
            // Double.
            for (byte i = 0; i < 3; i++)
            {
                byte value = i;
                item.SubItems.Add(Item(names[i], delegate { set(value); }));
            }
            return item;
        }

        /// <summary>Checks the items that match the style at the selection.</summary>
        private void UpdateItems()
        {
            if (textView == null) return;
            bold.Checked = textView.Bold;
            italic.Checked = textView.Italic;
            // Remove Link is only usable when the selection has a link.
            removeLink.Enabled = textView.Link != null;
            Check(fonts, textView.FontFamily);
            Check(sizes, textView.EmSize.ToString());
            // Values above 2 are shown as Double, e.g. an underline of 3 gives index Math.Min(3,
            // 2) = 2.
            Check(underline, new[] { "None", "Single", "Double" }[Math.Min((int)textView.Underline, 2)]);
            Check(strikeout, new[] { "None", "Single", "Double" }[Math.Min((int)textView.Strikeout, 2)]);
            // Natural is checked as Left because the menu has no Natural item.
            Check(align, (textView.TextAlignment == TextAlignment.Natural ? TextAlignment.Left : textView.TextAlignment).ToString());
        }

        private static void Check(ButtonItem menu, string text)
        {
            // Each sub-item is checked when its label equals text and cleared otherwise; the cast
            // holds because Item builds them all as ButtonItems.
            foreach (BaseItem item in menu.SubItems)
                ((ButtonItem)item).Checked = item.Text == text;
        }

        private void PickColor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                // An automatic (empty) colour opens the dialog on black; Cancel leaves the view
                // unchanged.
                dialog.Color = textView.TextColor.IsEmpty ? Color.Black : textView.TextColor;
                if (dialog.ShowDialog() == DialogResult.OK)
                    textView.TextColor = dialog.Color;
            }
        }

        /// <summary>Asks for a picture file and puts the picture in place of the selection.</summary>
        internal static void InsertPicture(TextView textView)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.tif;*.ico";
                // Cancelling the file dialog changes nothing.
                if (dialog.ShowDialog() != DialogResult.OK) return;
                ImageGraphic picture;
                try
                {
                    picture = new ImageGraphic(dialog.FileName);
                }
                catch (SystemException e)
                {
                    MessageBox.Show(e.Message, "Problem");
                    return;
                }
                // The picture takes the place of the selected text.
                textView.ReplaceSelection(picture);
            }
        }
    }
}
