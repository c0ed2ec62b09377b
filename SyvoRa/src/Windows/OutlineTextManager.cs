/*
 * Connects the DotNetBar toolbar of an OutlineWindow to whichever TextView is attached, turning
 * item clicks, combo input, sliders and colour popups into formatting changes on that view. The
 * TextView setter moves the SelectionChanged subscription to the new view, and HSelectionChanged
 * copies the selection's formatting back onto the buttons, combos and sliders. Whenever this class
 * writes to a control itself, it sets ignoreChange so that the control's change event is not
 * treated as a user edit. Each public formatting property does nothing on write when no view is
 * attached and returns a fixed default on read. The kerning and baseline sliders exist only after
 * their containers have been loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SyvoRa.Properties;

using SyvoRa.Menus;
using SyvoRa.Templates;

namespace SyvoRa.Windows
{
    public class OutlineTextManager : DevComponents.DotNetBar.BarManager
    {
        #region Private Variables

        OutlineWindow docWindow;
        ZendeRel.Text.TextView textView;
        ZendeRel.Controls.ThinTrackBar trackKerning;
        ZendeRel.Controls.ThinTrackBar trackBaseline;
        /// <summary>
        /// Last underline style chosen, reapplied by the top underline button; starts at single
        /// (1).
        /// </summary>
        byte selectedUnderline = 1;
        byte selectedStrikeout = 1;
        /// <summary>
        /// Colour reapplied when the text colour item itself is clicked; updated only through
        /// TextColor while a view is attached.
        /// </summary>
        Color selectedTextColor = Color.Red;
        /// <summary>
        /// True while this class updates controls itself, so that click and slider handlers ignore
        /// the events this raises.
        /// </summary>
        bool ignoreChange;
        
        /// <summary>
        /// Popup button loaded most recently; the colour picker handler uses its name to decide
        /// which colour property to set.
        /// </summary>
        DevComponents.DotNetBar.ButtonItem _buttonItem;
        /// <summary>
        /// One picker shared by all three colour popups; it is moved into whichever popup opens.
        /// </summary>
        ZendeRel.Controls.ColorPicker _colorPicker = new ZendeRel.Controls.ColorPicker();

        #endregion

        #region Constructors

        public OutlineTextManager (OutlineWindow oWindow)
            : base(oWindow.DotBar)
        {

            this.docWindow = oWindow;
            
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs once the bar definition has loaded, so the named items exist. The combo gets the
        /// window's BindingContext so its DataSource binding has one to use.
        /// </summary>
        protected override void HDefinitionLoaded(object sender, EventArgs e)
        {

            this.GetButton("menuTextButton").Enabled = this.TextView != null;
            DevComponents.DotNetBar.ComboBoxItem comboItem = this.GetComboBox("comboFontSize");
            comboItem.ComboBoxEx.BindingContext = this.docWindow.BindingContext;
            // Only these sizes are listed; other sizes typed into the combo are handled by
            // HComboFontKeyDown and by the comboFontSize click case.
            comboItem.ComboBoxEx.DataSource = new int[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 38, 48, 72 };
            comboItem.ComboBoxEx.KeyDown += this.HComboFontKeyDown;

        }



        public OutlineWindow DocWindow { get { return this.docWindow; } }

        public ZendeRel.Text.TextView TextView
        {
            get { return textView; }
            set
            {
                // Assigning the same view again would subscribe the handler twice, so it returns
                // early.
                if (textView == value) return;
                if (textView != null)
                {
                    textView.SelectionChanged -= this.HSelectionChanged;
                    
                }
                textView = value;
                if (textView != null)
                {
                    textView.SelectionChanged += this.HSelectionChanged;
                    // Brings the toolbar in line with the new view's current selection right away,
                    // without waiting for a selection event.
                    HSelectionChanged(null, null);

                }

                GetButton("menuTextButton").Enabled = this.TextView != null;
                if (TextView != null)
                {
                    // The remove-link button reflects the link at the moment the view is attached;
                    // this setter does not update it later.
                    GetButton("butRemoveLink").Enabled = TextView.Link != null;
                }
            }
        }

        protected override void HItemClicked(object sender, EventArgs e)
        {
            // Events raised while this class is syncing controls are dropped here, so refreshing
            // the toolbar never re-applies formatting to the text.
            if (ignoreChange) return;
            DevComponents.DotNetBar.BaseItem item = sender as DevComponents.DotNetBar.BaseItem;
            if (item == null) return;
            switch (item.Name)
            {
                case "menuTextButton": break; // ignore
                case "comboFont":
                    if (!ignoreChange)
                        FontFamily = ((DevComponents.DotNetBar.ComboBoxItem)sender).ComboBoxEx.SelectedItem.ToString();
                    break;

                case "bTopFontSize": break; // ignore
                case "bFontSmaller": EmSize -= 1; break;
                case "bFontBigger": EmSize += 1; break;
                case "comboFontSize":
                    if (!ignoreChange)
                    {
                        float newSize;
                        // Text that does not parse as a float falls back to the current size, so
                        // typing "abc" leaves the size unchanged.
                        if (!float.TryParse(((DevComponents.DotNetBar.ComboBoxItem)sender).ControlText, out newSize))
                            newSize = EmSize;
                        EmSize = newSize;
                    }
                    break;

                case "bBold": Bold = !Bold; break;
                case "bItalic": Italic = !Italic; break;

                // The top button reapplies the last style picked from its drop-down, e.g. double
                // after bDoubleUnderline was clicked.
                case "bTopUnderline": Underline = selectedUnderline; break;
                case "bNoUnderline": Underline = 0; break;
                case "bSingleUnderline": Underline = 1; break;
                case "bDoubleUnderline": Underline = 2; break;
                case "containerUnderlineColor": break; // ignore

                case "bTopStrikethrough": Strikethrough = selectedStrikeout; break;
                case "bNoStrikethrough": Strikethrough = 0; break;
                case "bSingleStrikethrough": Strikethrough = 1; break;
                case "bDoubleStrikethrough": Strikethrough = 2; break;
                case "containerStrikethroughColor": break; // ignore

                case "bTopBaseline": break; // ignore
                case "bDefaultBaseline": BaseLine = 0; break;
                // Read-modify-write through the getter: a baseline of 2 becomes 3, and the slider
                // follows through the BaseLine setter.
                case "bRaiseBaseLine": BaseLine += 1; break;
                case "bLowerBaseline": BaseLine -= 1; break;
                case "ccBaselineTracker":  break; // ignore

                case "bTopKerning": break; // ignore
                case "bNoKerning": Kerning = 0; break;
                case "bTightenKerning": Kerning -= 1; break;
                case "bLoosenKerning": Kerning += 1; break;
                case "ccKerningTracker":  break; // ignore
 
                // Clicking the colour item itself, rather than its popup, applies the last colour
                // chosen.
                case "containerTextColor": TextColor = selectedTextColor; break;

                // Paragraph
                case "bTopParagraph":  break; // ignore
                case "pLeftPara": TextAlignment = ZendeRel.Text.TextAlignment.Left; break;
                case "bCenterPara": TextAlignment = ZendeRel.Text.TextAlignment.Center; break;
                case "bRightPara": TextAlignment = ZendeRel.Text.TextAlignment.Right; break;

                case "bCopyFont": CopyStyle(); break;
                case "bPasteFont": PasteStyle(); break;

                case "bInsertPicture": InsertPicture(); break;

                case "butLink": SetLink(); break;

            }
        }

        protected override void HLoadContainerControl(object sender, EventArgs e)
        {
            
            DevComponents.DotNetBar.ControlContainerItem cc = sender as DevComponents.DotNetBar.ControlContainerItem;
            if (cc == null) return;
            switch (cc.Name)
            {

                case "ccKerningTracker":
                    // The slider is created when its container loads and spans -10 to 10; the
                    // float kerning is truncated, so 2.7 shows as 2.
                    cc.Control = trackKerning = new ZendeRel.Controls.ThinTrackBar();
                    trackKerning.BackColor = Color.Transparent;
                    trackKerning.Minimum = -10;
                    trackKerning.Maximum = 10;
                    trackKerning.Value = (int)Kerning;
                    trackKerning.ValueChanged += this.HKerningSliderChanged;
                    break;

                case "ccBaselineTracker":
                    cc.Control = trackBaseline = new ZendeRel.Controls.ThinTrackBar();
                    trackBaseline.BackColor = Color.Transparent;
                    trackBaseline.Minimum = -10;
                    trackBaseline.Maximum = 10;
                    trackBaseline.Value = (int)BaseLine;
                    trackBaseline.ValueChanged += this.HBaselineSliderChanged;
                    break;

            }
        }

        protected override void HLoadPopup(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonItem button = sender as DevComponents.DotNetBar.ButtonItem;
            _buttonItem = button;
            // _buttonItem is set before the null check, so a non-button sender clears it and later
            // picker events are ignored.
            if (button == null) return;
            DevComponents.DotNetBar.PopupContainerControl container = button.PopupContainerControl;
            switch (button.Name)
            {
                case "containerTextColor":
                    this.PopUpColorPicker(container, this.TextColor);
                    break;
                case "containerUnderlineColor":
                    this.PopUpColorPicker(container, this.UnderlineColor);
                    break;
                case "containerStrikethroughColor":
                    this.PopUpColorPicker(container, this.StrikeoutColor);
                    break;
            }
        }

        private void PopUpColorPicker(DevComponents.DotNetBar.PopupContainerControl container, Color currentColor)
        {
            // If an earlier popup left the picker disposed, a new one is created before it is
            // reused.
            if (_colorPicker == null || _colorPicker.IsDisposed)
            {
                _colorPicker = new ZendeRel.Controls.ColorPicker();
            }
            // Removing before adding keeps exactly one subscription, even if the popup is reopened
            // without an unload in between.
            _colorPicker.SelectedColorChanged -= this.colorPicker_SelectedColorChanged;
            _colorPicker.SelectedColorChanged += this.colorPicker_SelectedColorChanged;
            _colorPicker.SelectedColor = currentColor;
            _colorPicker.Location = container.ClientRectangle.Location;
            container.ClientSize = _colorPicker.Size;
            container.Controls.Add(_colorPicker);
        }

        private void colorPicker_SelectedColorChanged(object sender, ZendeRel.Controls.ColorEventArgs e)
        {
			// An empty colour is ignored, so the picker cannot clear a colour.
			if (_buttonItem != null && e.Color != Color.Empty)
            {
                switch (_buttonItem.Name)
                {
                    case "containerTextColor":
                        this.TextColor = e.Color;
                        if (_buttonItem.Image != null)
                        {
                            // Redraws the button icon as a 16×16 copy whose bottom strip, rows 12
                            // to 15, is filled with the new colour to show it.
                            Bitmap b = new Bitmap(_buttonItem.Image, 16, 16);
                            using (Graphics g = Graphics.FromImage(b))
                            using (SolidBrush sb = new SolidBrush(e.Color))
                                g.FillRectangle(sb, 0, 12, 16, 4);
                            _buttonItem.Image = b;
                        }
                        break;
                    case "containerStrikethroughColor":
                        this.StrikeoutColor = e.Color;
                        break;
                    case "containerUnderlineColor":
                        this.UnderlineColor = e.Color;
                        break;
                }
            }
        }

        protected override void HUnloadPopup(object sender, EventArgs e)
        {
            // With no view attached the handler returns at once, leaving the picker inside the
            // popup and still subscribed.
            if (this.TextView == null) return;
            DevComponents.DotNetBar.ButtonItem button = sender as DevComponents.DotNetBar.ButtonItem;
            DevComponents.DotNetBar.PopupContainerControl container = button.PopupContainerControl;
            switch (button.Name)
            {
                case "containerTextColor":
                case "containerStrikethroughColor":
                case "containerUnderlineColor":
                    container.Controls.Clear();
                    // Detaching here stops a picker that is no longer shown from changing colours
                    // through the handler.
                    _colorPicker.SelectedColorChanged -= this.colorPicker_SelectedColorChanged;
                    break;
            }
        }

        /// <summary>
        /// Copies the formatting of the current selection onto the toolbar. ignoreChange stays set
        /// for the whole refresh and is cleared in finally even if a control throws, so none of
        /// these writes re-apply formatting.
        /// </summary>
        void HSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.ignoreChange = true;

                GetButton("pLeftPara").Checked = this.TextAlignment == ZendeRel.Text.TextAlignment.Left;
                GetButton("bCenterPara").Checked = this.TextAlignment == ZendeRel.Text.TextAlignment.Center;
                GetButton("bRightPara").Checked = this.TextAlignment == ZendeRel.Text.TextAlignment.Right;

                GetButton("bBold").Checked = this.Bold;
                GetButton("bItalic").Checked = this.Italic;


                if (trackKerning != null) trackKerning.Value = (int)this.Kerning;
                if (trackBaseline != null) trackBaseline.Value = (int)this.BaseLine;

                GetComboBox("comboFontSize").Text = EmSize.ToString();
                // FindString returns the index of the first entry that starts with the family
                // name, or -1 when none does.
                GetComboBox("comboFont").SelectedIndex = GetComboBox("comboFont").ComboBoxEx.FindString(this.FontFamily);

            }
            finally { ignoreChange = false; }
        }

        void HComboFontKeyDown(object sender, KeyEventArgs e)
        {
            if (this.TextView == null) return;
            ComboBox comboBox = (ComboBox)sender;
            float sz;
            if (!float.TryParse(comboBox.Text, out sz)) sz = EmSize;
            // Masking with Keys.KeyCode strips the modifier bits, so Shift+Enter still counts as
            // Return.
            switch (e.KeyCode & Keys.KeyCode)
            {
                case Keys.Return:
                    // Return applies the typed size, or the current size if the text did not
                    // parse.
                    EmSize = sz;
                    comboBox.SelectedItem = sz;
                    break;

                case Keys.Escape:
                    // Escape discards the typed text and shows the view's current size again.
                    comboBox.Text = EmSize.ToString();
                    break;
            }
        }


        #endregion

        #region Public Interface


        #region Paragraph Formatting

        public ZendeRel.Text.TextAlignment TextAlignment
        {
            set
            {
                if (TextView == null) return;
                this.TextView.TextAlignment = value;
                // The value is read back from the view, so the buttons show the alignment the view
                // actually holds.
                value = this.TextAlignment;

                GetButton("pLeftPara").Checked = value == ZendeRel.Text.TextAlignment.Left;
                GetButton("bCenterPara").Checked = value == ZendeRel.Text.TextAlignment.Center;
                GetButton("bRightPara").Checked = value == ZendeRel.Text.TextAlignment.Right;
            }
            get
            {
                // With no view attached the enum's default value is returned.
                if (TextView == null) return default(ZendeRel.Text.TextAlignment);
                return this.TextView.TextAlignment;
            }
        }

        #endregion

        #region Text Formatting

        void HKerningSliderChanged(object sender, EventArgs e)
        {
            if (ignoreChange || TextView == null) return;
            // The slider's int is narrowed to sbyte before it becomes the float Kerning; the
            // slider range of -10 to 10 fits.
            Kerning = (sbyte)trackKerning.Value;
        }

        void HBaselineSliderChanged(object sender, EventArgs e)
        {
            if (ignoreChange || TextView == null) return;
            BaseLine = (sbyte)trackBaseline.Value;
        }

        public Color TextColor
        {
            get { return TextView != null ? TextView.TextColor : Color.Empty; }
            set
            {
                if (TextView == null) return;
                // The colour is remembered only while a view is attached, since the setter returns
                // earlier otherwise.
                selectedTextColor = value;
                this.TextView.TextColor = value;
            }
        }

        public Color UnderlineColor
        {
            get { return TextView != null ? TextView.UnderlineColor : Color.Empty; }
            set
            {
                if (TextView == null) return;
                this.TextView.UnderlineColor = value;
            }
        }

        public Color StrikeoutColor
        {
            get { return TextView != null ? TextView.StrikeoutColor : Color.Empty; }
            set
            {
                if (TextView == null) return;
                this.TextView.StrikeoutColor = value;
            }
        }

        public float Kerning
        {
            get { return TextView != null ? TextView.Kerning : 0; }
            set
            {
                if (TextView == null) return;
                TextView.Kerning = value;
                if (trackKerning != null)
                {
                    try
                    {
                        ignoreChange = true;
                        // The slider is reset from the view's value, e.g. 12.4 shows as 12;
                        // ignoreChange keeps HKerningSliderChanged from writing it back.
                        trackKerning.Value = (int)Kerning;
                    }
                    finally { ignoreChange = false; }
                }
            }
        }

        public float BaseLine
        {
            get { return TextView != null ? TextView.BaseLine : 0; }
            set
            {
                if (TextView == null) return;
                TextView.BaseLine = value;
                if (trackBaseline != null)
                {
                    try
                    {
                        ignoreChange = true;
                        // Same pattern as Kerning: the view's value goes to the slider with its
                        // change handler muted.
                        trackBaseline.Value = (int)BaseLine;
                    }
                    finally { ignoreChange = false; }
                }
            }
        }

        public bool Bold
        {
            get { return TextView != null ? TextView.Bold : false; }
            set
            {
                if (TextView == null) return;
                TextView.Bold = value;
                // The button is checked from the view's Bold after the write, so it matches what
                // the view holds.
                GetButton("bBold").Checked = Bold;
            }
        }

        public byte Underline
        {
            get { return TextView != null ? TextView.Underline : (byte)0; }
            set
            {
                if (TextView == null) return;

                // Values are normalised: 0 and 3 mean none, 2 and 255 mean double, and any other
                // value means single; e.g. 5 is stored as 1 and 3 as 0.
                switch (value)
                {

                    case 0:
                    case 3:
                        value = 0;
                        GetButton("bTopUnderline").Image = Resources.NoUnderline;
                        break;
                    case 2:
                    case 255:
                        value = 2;
                        GetButton("bTopUnderline").Image = Resources._2Underline;
                        break;
                    default:
                        value = 1;
                        GetButton("bTopUnderline").Image = Resources.Underline;
                        break;

                }
                this.TextView.Underline = value;
                // The normalised style is remembered so bTopUnderline can apply it again.
                selectedUnderline = value;
            }
        }

        public byte Strikethrough
        {
            get { return TextView != null ? TextView.Strikeout : (byte)0; }
            set
            {
                if (TextView == null) return;
                // Same mapping as Underline: 0 and 3 become none, 2 and 255 become double, and
                // anything else becomes single.
                switch (value)
                {
                    case 0:
                    case 3:
                        value = 0;
                        GetButton("bTopStrikethrough").Image = Resources.NoStrikethrough;
                        break;
                    case 2:
                    case 255:
                        value = 2;
                        GetButton("bTopStrikethrough").Image = Resources._2Strikethrough;
                        break;
                    default:
                        value = 1;
                        GetButton("bTopStrikethrough").Image = Resources.Strikethrough;
                        break;

                }
                this.TextView.Strikeout = value;
                // The normalised style is remembered for bTopStrikethrough.
                selectedStrikeout = value;
            }

        }

        public bool Italic
        {
            get { return TextView != null ? TextView.Italic : false; }
            set
            {
                if (TextView == null) return;
                this.TextView.Italic = value;
                this.GetButton("bItalic").Checked = Italic;
            }
        }

        public float EmSize
        {
            // Returns 12 when no view is attached; the combo fallbacks then parse against this
            // value.
            get { return TextView != null ? TextView.EmSize : 12; }
            set
            {
                if (TextView == null) return;
                this.TextView.EmSize = value;
                try
                {
                    ignoreChange = true;
                    // The combo text comes from the view after the write, so it shows the size the
                    // view holds.
                    GetComboBox("comboFontSize").Text = this.TextView.EmSize.ToString();
                }
                finally { ignoreChange = false; }
            }
        }

        public string FontFamily
        {
            // With no view attached, the system default font's family name is returned.
            get { return TextView != null ? TextView.FontFamily : SystemFonts.DefaultFont.FontFamily.Name; }
            set
            {
                if (TextView == null) return;
                TextView.FontFamily = value;
                try
                {
                    ignoreChange = true;
                    GetComboBox("comboFont").SelectedIndex = GetComboBox("comboFont").ComboBoxEx.FindString(this.FontFamily);
                }
                finally { ignoreChange = false; }
            }
        }

        #endregion

        #region Text Styles

        public void SetLink()
        {
            using (ZendeRel.Text.LinkWindow linkWindow = new ZendeRel.Text.LinkWindow())
            {
                // The link dialog works on the current view and is disposed when it closes.
                linkWindow.ShowSetLink(TextView);
            }
        }

        public void InsertPicture()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.RestoreDirectory = true;
                // The filter is a localised label followed by the accepted image extensions.
                dialog.Filter = MsgStr.ImageFile + "|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.tif;*.ico";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ZendeRel.Text.ImageGraphic sg = null;
                    try
                    {
                        // If loading the image throws a SystemException, the message is shown and
                        // nothing is inserted.
                        sg = new ZendeRel.Text.ImageGraphic(dialog.FileName);
                    }
                    catch (SystemException e)
                    {
                        DevComponents.DotNetBar.MessageBoxEx.Show(e.Message, "Problem");
                        return;
                    }
                    // The loaded image replaces the current selection in the view.
                    TextView.ReplaceSelection(sg);

                }
            }
        }

        public void CopyStyle()
        {
            if (TextView == null) return;
            // The current style is stored under a named clipboard format that PasteStyle reads
            // back.
            Clipboard.SetData("TextStyleDictionary", TextView.CurrentTextStyle);
        }

        public void PasteStyle()
        {
            if (TextView == null) return;
            // The as-cast yields null when the clipboard holds no data of this format or data of
            // another type, and then nothing is pasted.
            ZendeRel.Text.ReadonlyHashtable style = Clipboard.GetData("TextStyleDictionary") as ZendeRel.Text.ReadonlyHashtable;

            if (style != null)
            {
                TextView.CurrentTextStyle = style;
            }
        }



        #endregion

        #endregion

    }
}
