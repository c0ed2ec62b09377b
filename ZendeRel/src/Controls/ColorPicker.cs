/*
 * Draws a colour grid by hand: forty fixed swatches in rows of eight, then one row of up to eight
 * custom colours from a provider. Beside the grid sit an opacity slider and a button that opens
 * the system colour dialog. Swatch clicks, slider changes and dialog results all go through Pick,
 * which stores the colour with its opacity and raises SelectedColorChanged. ColorWell is a button
 * that owns one lazily created picker in a popup and takes on each colour picked there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZendeRel.Resources;

namespace ZendeRel.Controls
{
    /// <summary>
    /// Swatches of standard colours and a row of the user's custom colours, an opacity slider,
    /// and a button that opens the full colour dialog and keeps its colour as a custom one.
    /// </summary>
    public class ColorPicker : UserControl
    {
        const int CellSize = 18;
        const int Pad = 4;
        const int Columns = 8;
        static readonly int[] Standard =
        {
            0x000000, 0x993300, 0x333300, 0x003300, 0x003366, 0x000080, 0x333399, 0x333333,
            0x800000, 0xFF6600, 0x808000, 0x008000, 0x008080, 0x0000FF, 0x666699, 0x808080,
            0xFF0000, 0xFF9900, 0x99CC00, 0x339966, 0x33CCCC, 0x3366FF, 0x800080, 0x969696,
            0xFF00FF, 0xFFCC00, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x00CCFF, 0x993366, 0xC0C0C0,
            0xFF99CC, 0xFFCC99, 0xFFFF99, 0xCCFFCC, 0xCCFFFF, 0x99CCFF, 0xCC99FF, 0xFFFFFF
        };

        readonly ColorOpacitySlider slider = new ColorOpacitySlider();
        readonly Button more = new Button();
        ICustomColorsProvider provider;
        Color selected;
        int hot = -1;

        public ColorPicker()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            // 40 / 8 = 5 rows of standard colours plus one custom row, 6 * 18 = 108 pixels.
            int gridHeight = (Standard.Length / Columns + 1) * CellSize;
            more.Text = Strings.MoreColors;
            // The button sits under the grid at y = 8 + 108 = 116 and is as wide as the eight
            // columns, 144 pixels.
            more.Bounds = new Rectangle(Pad, Pad * 2 + gridHeight, Columns * CellSize, 23);
            more.Click += more_Click;
            // The slider stands right of the grid and reaches down to the button's bottom, 139 - 4
            // = 135 pixels tall, which gives a client size of 190 by 143.
            slider.Bounds = new Rectangle(Pad * 2 + Columns * CellSize, Pad, 34, more.Bottom - Pad);
            slider.SelectedOpacityChanged += slider_SelectedOpacityChanged;
            Controls.Add(slider);
            Controls.Add(more);
            ClientSize = new Size(slider.Right + Pad, more.Bottom + Pad);
            // Assigning through the property attaches the change handler.
            CustomColorsProvider = ControlUserSettings.Instance;
        }

        /// <summary>Where the custom colours are kept; the application's settings by default.</summary>
        public ICustomColorsProvider CustomColorsProvider
        {
            get { return provider; }
            set
            {
                // The handler moves from the old provider to the new one, so a swap does not leave
                // the old provider subscribed.
                if (provider != null)
                    provider.CustomColorsChanged -= provider_CustomColorsChanged;
                provider = value;
                if (provider != null)
                    provider.CustomColorsChanged += provider_CustomColorsChanged;
                Invalidate();
            }
        }

        void provider_CustomColorsChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        public Color SelectedColor
        {
            get { return selected; }
            set
            {
                selected = value;
                // Setting the property does not raise SelectedColorChanged; only Pick does, so
                // ColorWell can load its colour without an echo.
                slider.SelectedColor = value.IsEmpty ? Color.Black : value;
                Invalidate();
            }
        }

        /// <summary>Raised when the user picks a colour or changes its opacity.</summary>
        public event EventHandler<ColorEventArgs> SelectedColorChanged;

        void Pick(Color color)
        {
            SelectedColor = color;
            if (SelectedColorChanged != null)
                SelectedColorChanged(this, new ColorEventArgs(color));
        }

        int Alpha
        {
            // An empty or fully transparent selection counts as opaque, so a clicked swatch is
            // never invisible. Otherwise the swatch takes the selection's opacity.
            get { return selected.IsEmpty || selected.A == 0 ? 255 : selected.A; }
        }

        Color[] CustomColors
        {
            // A missing provider and a null list both read as no custom colours.
            get { return (provider == null ? null : provider.CustomColors) ?? new Color[0]; }
        }

        Color ColorAt(int index)
        {
            if (index < 0)
                return Color.Empty;
            // The table entries carry no alpha byte, and Color.FromArgb(int) alone would give
            // alpha 0, so alpha is forced to 255.
            if (index < Standard.Length)
                return Color.FromArgb(255, Color.FromArgb(Standard[index]));
            Color[] custom = CustomColors;
            index -= Standard.Length;
            // Indices 40 to 47 map to custom slots 0 to 7. An unfilled slot yields Empty, which is
            // outlined but not filled; IndexAt's -1 also yields Empty.
            return index < custom.Length && index < Columns ? custom[index] : Color.Empty;
        }

        Rectangle CellRect(int index)
        {
            // Each cell is 16 pixels square on an 18-pixel pitch; index 41 is column 1, row 5, at
            // (22, 94).
            return new Rectangle(Pad + index % Columns * CellSize, Pad + index / Columns * CellSize, CellSize - 2, CellSize - 2);
        }

        int IndexAt(Point p)
        {
            // The hit test covers every custom slot, filled or not; clicks on empty ones stop at
            // the IsEmpty check in OnMouseClick.
            for (int i = 0; i < Standard.Length + Columns; i++)
                if (CellRect(i).Contains(p))
                    return i;
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Standard.Length + Columns; i++)
            {
                Rectangle r = CellRect(i);
                Color c = ColorAt(i);
                if (!c.IsEmpty)
                {
                    using (Brush b = new SolidBrush(c))
                        e.Graphics.FillRectangle(b, r);
                }
                // Both sides are compared in their opaque form, so a half-transparent selection
                // still marks its swatch.
                bool current = !c.IsEmpty && !selected.IsEmpty && c.ToArgb() == Color.FromArgb(255, selected).ToArgb();
                e.Graphics.DrawRectangle(i == hot || current ? SystemPens.Highlight : SystemPens.ControlDark, r);
                if (current)
                {
                    // The current swatch gets a second frame one pixel larger.
                    r.Inflate(1, 1);
                    e.Graphics.DrawRectangle(SystemPens.Highlight, r);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = IndexAt(e.Location);
            // Repaints only when the hovered cell changes.
            if (i != hot)
            {
                hot = i;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = -1;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Color c = ColorAt(IndexAt(e.Location));
            if (c.IsEmpty)
                return;
            Pick(Color.FromArgb(Alpha, c));
            // A picked swatch closes the popup the picker is shown in; an opacity change keeps it open.
            PopupManager.Shared.Popdown(this);
        }

        void slider_SelectedOpacityChanged(object sender, SelectedOpacityChangedEventArgs e)
        {
            // The slider keeps the hue and replaces only the alpha; with nothing selected it
            // starts from black.
            Pick(Color.FromArgb(e.Alpha, selected.IsEmpty ? Color.Black : selected));
        }

        void more_Click(object sender, EventArgs e)
        {
            using (ColorDialog d = new ColorDialog())
            {
                d.FullOpen = true;
                // The dialog opens on the opaque form of the selection.
                d.Color = selected.IsEmpty ? Color.Black : Color.FromArgb(255, selected);
                if (d.ShowDialog(this) != DialogResult.OK)
                    return;
                AddCustomColor(d.Color);
                // The dialog's colour is stored as a custom colour first and then picked with the
                // current opacity.
                Pick(Color.FromArgb(Alpha, d.Color));
            }
        }

        /// <summary>Puts a colour first in the custom colours; the oldest beyond one row drops out.</summary>
        public void AddCustomColor(Color color)
        {
            if (provider == null)
                return;
            List<Color> list = new List<Color>(CustomColors);
            // Matching is by ARGB value, so a colour already in the row moves to the front instead
            // of appearing twice.
            list.RemoveAll(c => c.ToArgb() == color.ToArgb());
            list.Insert(0, color);
            // Nine colours after the insert are cut back to eight, dropping the last one.
            if (list.Count > Columns)
                list.RemoveRange(Columns, list.Count - Columns);
            provider.CustomColors = list.ToArray();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                CustomColorsProvider = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>A button that shows a colour and opens a ColorPicker below itself to change it.</summary>
    public class ColorWell : Control
    {
        Color wellColor = Color.Black;
        ColorPicker picker;
        PopupControl popup;

        public ColorWell()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Size = new Size(40, 22);
        }

        public event EventHandler WellColorChanged;

        public Color WellColor
        {
            get { return wellColor; }
            set
            {
                // Equal values return early, so WellColorChanged fires only on a real change.
                if (wellColor == value)
                    return;
                wellColor = value;
                Invalidate();
                if (WellColorChanged != null)
                    WellColorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Opens the picker on the current colour.</summary>
        public void ShowPicker()
        {
            // The picker and its popup are built on the first opening and reused after that.
            if (picker == null)
            {
                picker = new ColorPicker();
                picker.SelectedColorChanged += picker_SelectedColorChanged;
                popup = new PopupControl(picker);
            }
            picker.SelectedColor = wellColor;
            popup.Popup(this, ClientRectangle);
        }

        void picker_SelectedColorChanged(object sender, ColorEventArgs e)
        {
            // Empty colours from the picker are ignored.
            if (!e.Color.IsEmpty)
                WellColor = e.Color;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPicker();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
                ShowPicker();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            ControlPaint.DrawButton(e.Graphics, r, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            r.Inflate(-4, -4);
            // The checkerboard under the fill lets a translucent colour show as such; a disabled
            // well draws its colour at alpha 64.
            using (Brush check = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.White, Color.LightGray))
                e.Graphics.FillRectangle(check, r);
            using (Brush b = new SolidBrush(Enabled ? wellColor : Color.FromArgb(64, wellColor)))
                e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r);
            if (Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && popup != null)
                popup.Dispose();
            base.Dispose(disposing);
        }
    }
}
