/*
 * Lets the user edit the list of addresses a branch stores under its Hyperlinks key.
 * EditHyperlinks binds the branch and fills the list. Add and Remove build a new array from
 * Links() and pass it to Store. Store writes the array back to the branch and refills the list
 * from the branch, so the list box always mirrors the stored value and is never edited in place.
 * Init must run first, since it lays out and wires the child controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.Utils;

namespace MineTro.GUI
{
    /// <summary>
    /// Edits the hyperlinks of a branch (kept as addresses in its "Hyperlinks" list): add the
    /// typed address, remove or open the picked one.
    /// </summary>
    public class HyperlinkSettingsControl : UserControl
    {
        const string Key = "Hyperlinks";
        readonly ListBox list = new ListBox();
        readonly TextBox address = new TextBox();
        readonly Button add = new Button(), remove = new Button(), open = new Button();
        /// <summary>
        /// Null until EditHyperlinks is called; until then Links yields an empty array and Store
        /// does nothing.
        /// </summary>
        NMMapBranch branch;

        public void Init()
        {
            address.SetBounds(3, 3, 300, 22);
            add.Text = "Add";
            add.SetBounds(309, 2, 80, 24);
            add.Click += delegate { if (address.Text.Trim().Length > 0) Store(Links().Concat(new[] { address.Text.Trim() }).ToArray()); };
            list.SetBounds(3, 31, 300, 150);
            list.IntegralHeight = false;
            remove.Text = "Remove";
            remove.SetBounds(309, 31, 80, 24);
            // Filters by position, not by value, so of two equal addresses only the picked one is
            // dropped.
            remove.Click += delegate { if (list.SelectedIndex >= 0) Store(Links().Where((l, i) => i != list.SelectedIndex).ToArray()); };
            open.Text = "Open";
            open.SetBounds(309, 59, 80, 24);
            open.Click += delegate { if (list.SelectedItem != null) Shell.OpenWebBrowser((string)list.SelectedItem); };
            Controls.AddRange(new Control[] { address, add, list, remove, open });
        }

        string[] Links()
        {
            return branch == null ? new string[0] : NMObject.Items<NSString>(branch.Get<NSArray>(Key, null)).Select(s => (string)s).ToArray();
        }

        void Store(string[] links)
        {
            if (branch == null)
                return;
            // An empty list stores null, removing the key rather than keeping an empty array.
            branch.Group("Hyperlinks", () => branch.Set(Key, links.Length == 0 ? null : NMObject.Array(links.Select(l => (NSString)l)), "GraphicNeedsRedraw"));
            address.Text = "";
            Show(null);
        }

        void Show(string selected)
        {
            list.Items.Clear();
            list.Items.AddRange(Links());
            list.SelectedItem = selected;
        }

        /// <summary>
        /// Shows the branch's hyperlinks; the given one, if any, is picked.
        /// </summary>
        public void EditHyperlinks(NMMapBranch branch, NMHyperlink hyperlink)
        {
            this.branch = branch;
            Show(hyperlink == null ? null : hyperlink.ToString());
        }
    }
}
