using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZendeRel.Text;

namespace MineTro.GUI.ScreenWriter
{
    /// <summary>The parts of a screenplay, told apart by the usual way of writing them.</summary>
    public enum ScreenplayElement { Action, SceneHeading, Character, Parenthetical, Dialogue, Transition }

    /// <summary>
    /// A text view for screenplays. In screenwriting mode each paragraph is indented as its kind
    /// is (character cue, dialogue, ...), and Tab completes a scene heading or a character name
    /// from those the document already holds.
    /// </summary>
    public class SWView : TextView
    {
        static readonly Regex scene = new Regex(@"^(INT|EXT|INT\./EXT|I/E)[\. ]", RegexOptions.IgnoreCase);
        readonly List<string> scenes = new List<string>(), characters = new List<string>();
        bool screenWritingMode, formatting;

        public bool ScreenWritingMode
        {
            get { return screenWritingMode; }
            set { screenWritingMode = value; Format(); }
        }

        public void SetCompletionEnumerable(IEnumerable sceneHeadings, IEnumerable characterNames)
        {
            scenes.Clear();
            characters.Clear();
            if (sceneHeadings != null)
                scenes.AddRange(sceneHeadings.Cast<object>().Select(o => o.ToString()));
            if (characterNames != null)
                characters.AddRange(characterNames.Cast<object>().Select(o => o.ToString()));
        }

        /// <summary>The kind of a screenplay line, given the kind of the line before it.</summary>
        public static ScreenplayElement ElementOf(string line, ScreenplayElement previous)
        {
            line = line.Trim();
            bool upper = line == line.ToUpperInvariant() && line.Any(char.IsLetter);
            if (line.Length == 0)
                return ScreenplayElement.Action;
            if (scene.IsMatch(line))
                return ScreenplayElement.SceneHeading;
            // A transition ends in a colon (CUT TO:, FADE OUT:), as the Transition button writes it.
            if (upper && line.EndsWith(":"))
                return ScreenplayElement.Transition;
            bool speech = previous == ScreenplayElement.Character || previous == ScreenplayElement.Parenthetical || previous == ScreenplayElement.Dialogue;
            if (speech && line.StartsWith("("))
                return ScreenplayElement.Parenthetical;
            if (upper && line.Length <= 40)
                return ScreenplayElement.Character;
            return speech ? ScreenplayElement.Dialogue : ScreenplayElement.Action;
        }

        static float Indent(ScreenplayElement e)
        {
            switch (e)
            {
                case ScreenplayElement.Character: return 180;
                case ScreenplayElement.Parenthetical: return 130;
                case ScreenplayElement.Dialogue: return 90;
                case ScreenplayElement.Transition: return 300;
                default: return 0;
            }
        }

        /// <summary>Indents every paragraph for its kind (screenwriting mode) or not at all.</summary>
        void Format()
        {
            Document doc = Document;
            if (doc == null || formatting)
                return;
            formatting = true;
            try
            {
                ScreenplayElement previous = ScreenplayElement.Action;
                for (int i = 0; i < doc.Text.LineCount; i++)
                {
                    string line = doc.Text.GetLine(i).ToString();
                    previous = line.Trim().Length == 0 ? ScreenplayElement.Action : ElementOf(line, previous);
                    float indent = screenWritingMode ? Indent(previous) : 0;
                    int offset = doc.Text.GetLineOffset(i);
                    // Line styles are kept per line: line i alone is read and set.
                    if (new LineStyle(doc.LineStyle.GetAttributes(i).Attributes).LineIndent != indent)
                        doc.SetLineStyle(offset, 0, LineStyleFlag.LineIndent, indent);
                }
            }
            finally
            {
                formatting = false;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (screenWritingMode)
                Format();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (screenWritingMode && e.KeyData == Keys.Tab && Complete())
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>Completes the text before the caret on its line; false when nothing fits.</summary>
        bool Complete()
        {
            Document doc = Document;
            if (doc == null || SelectionLength != 0)
                return false;
            int start = doc.Text.GetLineOffset(doc.Text.GetLineIndex(SelectionStart));
            string typed = doc.Text.ToString(start, SelectionStart - start);
            if (typed.Trim().Length == 0)
                return false;
            string match = (scene.IsMatch(typed) ? scenes : characters)
                .FirstOrDefault(c => c.Length > typed.Length && c.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
            if (match == null)
                return false;
            Select(start, typed.Length);
            ReplaceSelection(match);
            return true;
        }
    }
}
