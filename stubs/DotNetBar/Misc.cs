// Stand-in for DevComponents DotNetBar's forms, tooltips, message box, colour tables and enumerations, on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    public enum eBorderType { None, NoBorder, Etched }
    public enum eButtonColor { Blue, Flat, Office2007WithBackground, OrangeWithBackground, PSCentralGradient }
    public enum eColorSchemePart { BarBackground, BarBackground2, PanelBorder, PanelText }
    public enum eDockSide { Top, Document }
    public enum eDotNetBarStyle { Office2003, Office2007, VS2005 }
    public enum eEventSource { Code, Mouse }
    public enum eGrabHandleStyle { ResizeHandle }
    public enum eHorizontalItemsAlignment { Center }
    public enum eHotTrackingStyle { Image }
    public enum eLayoutType { DockContainer }
    public enum eMenuVisibility { VisibleAlways }
    public enum eOffice2007ColorScheme { Blue, Black, Silver }
    public enum eOrientation { Horizontal, Vertical }
    public enum ePopupType { Menu, ToolBar, Container }
    public enum eShortcut { CtrlA, CtrlC, CtrlF, CtrlN, CtrlO, CtrlP, CtrlQ, CtrlS, CtrlV, CtrlX, CtrlY, CtrlZ, CtrlShiftG, CtrlShiftP, CtrlShiftS, CtrlShiftT, Del, Ins, F1, F3 }
    public enum eTabCloseButtonPosition { Left }
    public enum eTabStripStyle { Office2007Dock }
    public enum eTooltipColor { Yellow }

    /// <summary>A form that runs the Click of the item whose Shortcuts hold the keys pressed.</summary>
    public class Office2007Form : Form
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            ButtonItem item = ShortcutsCollection.Find(this, keyData);
            if (item == null)
                return base.ProcessCmdKey(ref msg, keyData);
            item.RaiseClick();
            return true;
        }
    }

    public class Office2007RibbonForm : Office2007Form { }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo() { }

        /// <summary>
        /// bodyImage and footerImage are ignored in this stub. DotNetBar's SuperTooltipInfo keeps
        /// them as its BodyImage and FooterImage.
        /// </summary>
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
            Color = color;
        }

        public string HeaderText { get; set; }
        public string BodyText { get; set; }
        public string FooterText { get; set; }
        public eTooltipColor Color { get; set; }

        internal string Text
        {
            get
            {
                string s = "";
                foreach (string part in new string[] { HeaderText, BodyText, FooterText })
                    if (!string.IsNullOrEmpty(part)) s += (s.Length > 0 ? "\n" : "") + part.Trim();
                return s;
            }
        }
    }

    /// <summary>Shows the header, body and footer of a SuperTooltipInfo as the tooltip of a control or item.</summary>
    public class SuperTooltip : Component
    {
        public SuperTooltipInfo DefaultTooltipSettings { get; set; }
        public Size MinimumTooltipSize { get; set; }
        public bool PositionBelowControl { get; set; }

        public void SetSuperTooltip(IComponent component, SuperTooltipInfo info)
        {
            string text = info == null ? null : info.Text;
            BaseItem item = component as BaseItem;
            if (item != null) { item.tip = text; item.Changed(); }
            else if (component is Control) Skin.Tips.SetToolTip((Control)component, text ?? "");
        }
    }

    /// <summary>
    /// Each overload passes its arguments straight to the WinForms MessageBox, so the dialog has
    /// the plain system look. DotNetBar's MessageBoxEx draws its own styled box instead.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox { }
}

namespace DevComponents.DotNetBar.Rendering
{
    public class LinearGradientColorTable
    {
        internal LinearGradientColorTable(Color start) { Start = start; }
        public Color Start { get; private set; }
    }

    public class Office2007ItemGroupColorTable
    {
        internal Office2007ItemGroupColorTable(LinearGradientColorTable top) { TopBackground = top; }
        public LinearGradientColorTable TopBackground { get; private set; }
    }

    /// <summary>The colours of a scheme, optionally blended with a tint. The stand-in's controls paint with Current.</summary>
    public class Office2007ColorTable
    {
        internal static Office2007ColorTable Current = new Office2007ColorTable(eOffice2007ColorScheme.Blue);
        internal readonly Color Back, Back2, Border, Text;

        public Office2007ColorTable(eOffice2007ColorScheme scheme) : this(scheme, Color.Empty) { }

        public Office2007ColorTable(eOffice2007ColorScheme scheme, Color tint)
        {
            int[] c = scheme == eOffice2007ColorScheme.Black ? new int[] { 0xB4B4B4, 0xE8E8E8, 0x4C4C4C, 0x000000 }
                : scheme == eOffice2007ColorScheme.Silver ? new int[] { 0xD0D4DD, 0xF0F2F5, 0xA5ACB5, 0x4C535C }
                : new int[] { 0xBFDBFF, 0xE3EFFF, 0x6F9DD9, 0x15428B };
            Back = Tint(c[0], tint);
            Back2 = Tint(c[1], tint);
            Border = Tint(c[2], tint);
            Text = Color.FromArgb(255, Color.FromArgb(c[3]));
            ItemGroup = new Office2007ItemGroupColorTable(new LinearGradientColorTable(Back2));
        }

        public Office2007ItemGroupColorTable ItemGroup { get; private set; }

        private static Color Tint(int rgb, Color tint)
        {
            Color c = Color.FromArgb(255, Color.FromArgb(rgb));
            // A see-through tint (a colour not yet picked) leaves the scheme as it is.
            if (tint.IsEmpty || tint.A == 0) return c;
            return Color.FromArgb((c.R * 3 + tint.R * 2) / 5, (c.G * 3 + tint.G * 2) / 5, (c.B * 3 + tint.B * 2) / 5);
        }
    }

    public static class RibbonPredefinedColorSchemes
    {
        public static void ChangeOffice2007ColorTable(Control control, eOffice2007ColorScheme scheme)
        {
            ChangeOffice2007ColorTable(control, scheme, Color.Empty);
        }

        /// <summary>Makes the scheme (tinted unless the tint is empty) the current colours and repaints the control.</summary>
        public static void ChangeOffice2007ColorTable(Control control, eOffice2007ColorScheme scheme, Color tint)
        {
            Office2007ColorTable.Current = new Office2007ColorTable(scheme, tint);
            Repaint(control);
        }

        private static void Repaint(Control control)
        {
            control.Invalidate();
            foreach (Control child in control.Controls)
                Repaint(child);
        }
    }
}

namespace DevComponents.DotNetBar.Metro
{
    internal static class Placeholder { }
}

namespace DevComponents.AdvTree
{
    internal static class Placeholder { }
}

namespace DevComponents.Editors
{
    internal static class Placeholder { }
}
