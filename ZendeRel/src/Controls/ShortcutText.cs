/*
 * Shows a keyboard shortcut by name in a read-only text box and replaces it with the next
 * non-modifier key pressed there, together with the Shift, Ctrl and Alt state. Every key is
 * claimed as input and its press is swallowed, so typing never edits the text; ShortcutChanged
 * fires only when the key combination actually differs.
 */
using System;
using System.Windows.Forms;
using ZendeRel.Resources;

namespace ZendeRel.Controls
{
    /// <summary>
    /// A box that takes the next key pressed in it, with its modifiers, as a shortcut and shows
    /// it by name.
    /// </summary>
    public class ShortcutText : TextBox
    {
        Keys shortcut;

        public ShortcutText()
        {
            ReadOnly = true;
            ShortcutsEnabled = false;
            Text = Strings.NoShortcut;
        }

        public event EventHandler ShortcutChanged;

        public Keys Shortcut
        {
            get { return shortcut; }
            set
            {
                // Text is refreshed before the equality check, so assigning the current value
                // still redraws its name.
                Text = value == Keys.None ? Strings.NoShortcut : new KeysConverter().ConvertToString(value);
                if (shortcut == value)
                    return;
                shortcut = value;
                if (ShortcutChanged != null)
                    ShortcutChanged(this, EventArgs.Empty);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.Handled = e.SuppressKeyPress = true;
            switch (e.KeyCode)
            {
                case Keys.ShiftKey: case Keys.ControlKey: case Keys.Menu: case Keys.LWin: case Keys.RWin:
                    break;
                default:
                    Shortcut = e.KeyData;
                    break;
            }
            base.OnKeyDown(e);
        }
    }
}
