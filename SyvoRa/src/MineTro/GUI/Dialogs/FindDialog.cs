/*
 * Provides one reusable find and replace window that searches IFindTarget objects. It starts from
 * FindTarget.CurrentTarget; when a target has no match, it asks that target for the next one in
 * the chosen scope. The walk stops on a match, at the end of the chain, or on returning to the
 * start. A successful find makes the matching target current, and ReplaceNext then replaces in
 * that target. A close by the user only hides the window, so SharedDialog keeps reusing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI.Text;

namespace MineTro.GUI.Dialogs
{
    /// <summary>
    /// The find and replace window, shared by all documents. It works on FindTarget.CurrentTarget
    /// and, when a target holds no (more) match, moves on through the targets the scope covers
    /// until it comes back to where it started.
    /// </summary>
    public class FindDialog : Form
    {
        /// <summary>
        /// The lazily created instance; SharedDialog replaces it once it is disposed.
        /// </summary>
        static FindDialog shared;
        readonly TextBox find = new TextBox(), replace = new TextBox();
        readonly Label replaceLabel = new Label();
        readonly CheckBox matchCase = new CheckBox(), wholeWord = new CheckBox(), up = new CheckBox();
        readonly ComboBox scope = new ComboBox();
        readonly Button replaceButton = new Button(), replaceAllButton = new Button(), replaceMode = new Button();
        /// <summary>
        /// Indexed by scope.SelectedIndex, so its order must follow the four scope items added in
        /// the constructor; for example, index 1 ("This map") gives FindAllBranches.
        /// </summary>
        static readonly FindTargetFlag[] scopes = { FindTargetFlag.FindAllBranchSnippets, FindTargetFlag.FindAllBranches, FindTargetFlag.FindAllOpenMaps, FindTargetFlag.FindAllMaps };

        public static FindDialog SharedDialog
        {
            get { return shared == null || shared.IsDisposed ? (shared = new FindDialog()) : shared; }
        }

        public FindDialog()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 150);
            Label findLabel = new Label();
            findLabel.Text = "Find:";
            findLabel.SetBounds(8, 11, 70, 20);
            find.SetBounds(80, 8, 240, 22);
            replaceLabel.Text = "Replace:";
            replaceLabel.SetBounds(8, 39, 70, 20);
            replace.SetBounds(80, 36, 240, 22);
            matchCase.Text = "Match case";
            matchCase.SetBounds(80, 64, 110, 22);
            wholeWord.Text = "Whole word";
            wholeWord.SetBounds(200, 64, 110, 22);
            up.Text = "Search up";
            up.SetBounds(80, 88, 110, 22);
            scope.DropDownStyle = ComboBoxStyle.DropDownList;
            scope.Items.AddRange(new object[] { "This text", "This map", "All maps", "All open documents" });
            scope.SelectedIndex = 1;
            scope.SetBounds(200, 88, 120, 22);
            Button next = new Button(), close = new Button();
            next.Text = "Find Next";
            next.SetBounds(328, 7, 84, 24);
            next.Click += delegate { FindNext(); };
            replaceButton.Text = "Replace";
            replaceButton.SetBounds(328, 35, 84, 24);
            replaceButton.Click += delegate { ReplaceNext(); };
            replaceAllButton.Text = "Replace All";
            replaceAllButton.SetBounds(328, 63, 84, 24);
            replaceAllButton.Click += delegate { ReplaceAll(); };
            // In find mode the replace row is one click away.
            replaceMode.Text = "Replace...";
            // Shares the bounds of replaceButton; PromptFind makes exactly one of the two visible.
            replaceMode.SetBounds(328, 35, 84, 24);
            replaceMode.Click += delegate { PromptFind(true); };
            close.Text = "Close";
            close.SetBounds(328, 118, 84, 24);
            close.Click += delegate { Hide(); };
            Controls.AddRange(new Control[] { findLabel, find, replaceLabel, replace, matchCase, wholeWord, up, scope, next, replaceButton, replaceAllButton, replaceMode, close });
            // Enter runs Find Next and Escape hides the window.
            AcceptButton = next;
            CancelButton = close;
        }

        NMFindOption Options
        {
            get
            {
                // Unchecked boxes add 0; for example, Match case plus Search up gives MatchCase |
                // FindUp.
                return (matchCase.Checked ? NMFindOption.MatchCase : 0) | (wholeWord.Checked ? NMFindOption.WholeWord : 0)
                    | (up.Checked ? NMFindOption.FindUp : 0);
            }
        }

        FindTargetFlag Scope { get { return scopes[scope.SelectedIndex]; } }

        /// <summary>Shows the window, with the replace row when replace is true.</summary>
        public void PromptFind(bool replace)
        {
            // The replace label, box and both replace buttons share one visibility, and the
            // Replace... button takes the opposite one.
            replaceLabel.Visible = this.replace.Visible = replaceButton.Visible = replaceAllButton.Visible = replace;
            replaceMode.Visible = !replace;
            // When ActiveForm is null, the window is shown without an owner.
            if (!Visible)
                Show(Form.ActiveForm);
            Activate();
            find.Focus();
        }

        /// <summary>Finds the next match of the last search; without one, asks for it.</summary>
        public void FindAgain()
        {
            // An empty search text opens the window in find mode instead of searching.
            if (find.Text.Length == 0)
                PromptFind(false);
            else
                FindNext();
        }

        /// <summary>Shows the next match, moving through the targets of the scope; false when there is none.</summary>
        public bool FindNext()
        {
            // Each target is searched in turn. The walk ends on a match, when Next returns null,
            // on coming back to start, or after 100000 steps.
            IFindTarget start = FindTarget.CurrentTarget, t = start;
            for (int n = 0; t != null && n < 100000; n++)
            {
                if (t.ShowFind(find.Text, Options))
                {
                    FindTarget.CurrentTarget = t;
                    return true;
                }
                // The walk goes forward unless Search up is checked.
                t = t.Next(Scope, !up.Checked);
                if (t == null || t.Equals(start))
                    break;
            }
            // Also reached when there is no current target, because the loop then never runs.
            MessageBox.Show(this, string.Format("\"{0}\" was not found.", find.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>Replaces the shown match, then shows the next one.</summary>
        public void ReplaceNext()
        {
            // With no current target, the replace is skipped but the search still runs.
            if (FindTarget.CurrentTarget != null)
                FindTarget.CurrentTarget.Replace(find.Text, replace.Text, Options);
            FindNext();
        }

        /// <summary>Replaces every match in every target of the scope.</summary>
        public void ReplaceAll()
        {
            // Walks the same chain as FindNext, but always forward and through every target rather
            // than stopping at a match.
            IFindTarget start = FindTarget.CurrentTarget, t = start;
            for (int n = 0; t != null && n < 100000; n++)
            {
                // Has is checked first, so ReplaceAll runs only on targets that contain a match.
                if (t.Has(find.Text, Options))
                    t.ReplaceAll(find.Text, replace.Text, Options);
                t = t.Next(Scope, true);
                if (t == null || t.Equals(start))
                    break;
            }
        }

        /// <summary>Closing only hides the shared window.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide. Other close reasons let the form close;
            // once it is disposed, SharedDialog builds a new one.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
