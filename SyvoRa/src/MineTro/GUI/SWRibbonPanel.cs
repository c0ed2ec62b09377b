/*
 * A ribbon panel holding a "Print screenplay" box and three buttons, each of which rewrites the
 * line under the caret of the current TextView. Each button keeps a string function. A click finds
 * the caret's line, selects its text without the line break, replaces it with the function's
 * result, and gives focus back to the view. Toggling the box raises PrintEnabledChanged with the
 * new state.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ZendeRel.Text;

namespace MineTro.GUI
{
    /// <summary>
    /// The screenwriting tools over a text view: whether the screenplay is printed, and buttons
    /// that turn the caret's line into a scene heading, a character cue or a transition.
    /// </summary>
    public class SWRibbonPanel : RibbonPanel
    {
        readonly CheckBox print = new CheckBox();
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
        TextView textView;

        public event EventHandler<GenericEventArgs<bool>> PrintEnabledChanged;

        public SWRibbonPanel()
        {
            buttons.Dock = DockStyle.Fill;
            buttons.BackColor = System.Drawing.Color.Transparent;
            print.Text = "Print screenplay";
            print.AutoSize = true;
            print.CheckedChanged += delegate
            {
                if (PrintEnabledChanged != null)
                    PrintEnabledChanged(this, new GenericEventArgs<bool>(print.Checked));
            };
            buttons.Controls.Add(print);
            // Upper-cases the line and prefixes "INT. " unless it already starts with INT or EXT:
            // "kitchen" becomes "INT. KITCHEN".
            Add("Scene", line => { line = line.ToUpperInvariant(); return line.StartsWith("INT") || line.StartsWith("EXT") ? line : "INT. " + line; });
            Add("Character", line => line.ToUpperInvariant());
            // An empty line becomes "CUT TO:". Otherwise the line is upper-cased and all trailing
            // colons are cut to one: "fade out::" becomes "FADE OUT:".
            Add("Transition", line => line.Length == 0 ? "CUT TO:" : line.ToUpperInvariant().TrimEnd(':') + ":");
            Controls.Add(buttons);
            // Starts with no view, which disables every control in the flow panel, the print box
            // included.
            TextView = null;
        }

        void Add(string text, Func<string, string> change)
        {
            Button b = new Button();
            b.Text = text;
            b.AutoSize = true;
            b.Click += delegate { ChangeLine(change); };
            buttons.Controls.Add(b);
        }

        void ChangeLine(Func<string, string> change)
        {
            Document doc = textView == null ? null : textView.Document;
            if (doc == null)
                return;
            // The line comes from the caret position (SelectionStart). CR and LF are trimmed so
            // the replacement keeps the line break.
            int line = doc.Text.GetLineIndex(textView.SelectionStart);
            int start = doc.Text.GetLineOffset(line);
            string text = doc.Text.GetLine(line).ToString().TrimEnd('\r', '\n');
            textView.Select(start, text.Length);
            textView.ReplaceSelection(change(text));
            textView.Focus();
        }

        public bool PrintEnabled
        {
            get { return print.Checked; }
            set { print.Checked = value; }
        }

        /// <summary>The view the buttons work on; null disables them.</summary>
        public TextView TextView
        {
            get { return textView; }
            set
            {
                textView = value;
                // This loop covers the print box as well, since it sits in the same panel.
                foreach (Control c in buttons.Controls)
                    c.Enabled = value != null;
            }
        }
    }
}
