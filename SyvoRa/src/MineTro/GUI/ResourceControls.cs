/*
 * Three controls around a document's resources: a list for picking one, an editor for renaming it,
 * and a checked list that assigns resources to the selected branches of a map. Assignments are
 * stored by name as an NSArray of NSString under each branch's "Resources" key. A rename from the
 * editor goes through ResourceAssignListControl.Rename. It updates the resource and every branch,
 * in all maps, that names it, all as one grouped, undoable step. The list is reloaded explicitly
 * through LoadDataFromDocument and SetMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;

namespace MineTro.GUI
{
    /// <summary>
    /// The resources (people, material) of a document; picking one raises SelectedItemChanged.
    /// </summary>
    public class ResourcesListControl : UserControl
    {
        /// <summary>
        /// Holds NMResourceWrapper items; SelectedItem is null when nothing is picked.
        /// </summary>
        readonly ListBox list = new ListBox();

        public event EventHandler<GenericEventArgs<NMResourceWrapper>> SelectedItemChanged;

        public ResourcesListControl()
        {
            list.Dock = DockStyle.Fill;
            list.IntegralHeight = false;
            list.SelectedIndexChanged += delegate
            {
                // The `as` cast passes null when the selection is cleared, so handlers must accept
                // a null wrapper.
                if (SelectedItemChanged != null)
                    SelectedItemChanged(this, new GenericEventArgs<NMResourceWrapper>(list.SelectedItem as NMResourceWrapper));
            };
            Controls.Add(list);
        }

        public void LoadDataFromDocument(NMMapsDoc doc)
        {
            // Cleared first, so a null document leaves the list empty.
            list.Items.Clear();
            if (doc != null)
                foreach (NMResource r in doc.Resources())
                    list.Items.Add(new NMResourceWrapper(r));
        }

        /// <summary>Shows the selected resource under its current name.</summary>
        public void RefreshSelectedItem()
        {
            // Writing the item back into its own slot makes the list show its text again, which
            // picks up a rename.
            if (list.SelectedIndex >= 0)
                list.Items[list.SelectedIndex] = list.SelectedItem;
        }

        public NMResource SelectedItem
        {
            get { NMResourceWrapper w = list.SelectedItem as NMResourceWrapper; return w == null ? null : w.Resource; }
        }
    }

    /// <summary>
    /// Edits the name of one resource; empty and disabled without one.
    /// </summary>
    public class ResourceEditControl : UserControl
    {
        readonly Label label = new Label();
        readonly TextBox name = new TextBox();
        /// <summary>
        /// Null while no resource is shown; the TextChanged handler checks for this.
        /// </summary>
        NMResourceWrapper resource;

        /// <summary>Raised when the user renames the resource.</summary>
        public event EventHandler NameChanged;

        public ResourceEditControl()
        {
            label.Text = "Name:";
            label.SetBounds(3, 6, 60, 20);
            name.SetBounds(66, 3, 280, 22);
            name.TextChanged += delegate
            {
                // An empty name is never applied, so clearing the box leaves the model's old name
                // in place.
                if (resource == null || name.Text.Length == 0)
                    return;
                ResourceAssignListControl.Rename(resource.Resource, name.Text);
                if (NameChanged != null)
                    NameChanged(this, EventArgs.Empty);
            };
            Controls.Add(label);
            Controls.Add(name);
            Enabled = false;
        }

        public void SetResource(NMResourceWrapper wrapper)
        {
            // The field is cleared before Text is set, so the TextChanged raised by loading the
            // name is not taken as a user rename.
            resource = null;
            name.Text = wrapper == null ? "" : (string)wrapper.Resource.Name();
            resource = wrapper;
            Enabled = wrapper != null;
        }
    }

    /// <summary>
    /// The document's resources with a tick for those assigned to every selected branch;
    /// ticking or clearing one assigns it to, or takes it from, all selected branches (kept by
    /// name in each branch's "Resources" list).
    /// </summary>
    public class ResourceAssignListControl : UserControl
    {
        const string Key = "Resources";
        readonly CheckedListBox list = new CheckedListBox();
        NMMap map;
        /// <summary>
        /// True while SetMap rebuilds the list, so ticks set by Items.Add are not written back to
        /// branches.
        /// </summary>
        bool updating;

        public ResourceAssignListControl()
        {
            list.Dock = DockStyle.Fill;
            list.CheckOnClick = true;
            list.IntegralHeight = false;
            list.ItemCheck += HItemCheck;
            Controls.Add(list);
        }

        static List<string> Assigned(NMMapBranch branch)
        {
            // Returns a fresh list of the branch's assigned names, which callers change and then
            // write back.
            return NMObject.Items<NSString>(branch.Get<NSArray>(Key, null)).Select(s => (string)s).ToList();
        }

        /// <summary>Renames a resource and carries its assignments over, as one undoable step.</summary>
        internal static void Rename(NMResource r, string to)
        {
            // Without a document only the name changes. Otherwise, within one group, the
            // assignments are rewritten, the name is set, and an undo is registered that renames
            // back to `from`.
            NMMapsDoc doc = r.doc;
            string from = r.name;
            if (doc == null) { r.name = to; return; }
            doc.Group("Rename Resource", () => { Rename(doc, from, to); r.name = to; doc.Undoable(() => Rename(r, from)); });
        }

        /// <summary>Carries the assignments of a renamed resource over to its new name.</summary>
        internal static void Rename(NMMapsDoc doc, string from, string to)
        {
            if (doc == null)
                return;
            // Walks every branch of every map; only branches holding the old name are rewritten,
            // and the name keeps its place in the list.
            foreach (NMMap m in doc.Maps())
                foreach (NMMapBranch b in m.Root().Subtree())
                {
                    List<string> names = Assigned(b);
                    int i = names.IndexOf(from);
                    if (i < 0)
                        continue;
                    names[i] = to;
                    b.Set(Key, NMObject.Array(names.Select(n => (NSString)n)), "GraphicNeedsRedraw");
                }
        }

        public void SetMap(NMMap map)
        {
            this.map = map;
            updating = true;
            list.Items.Clear();
            List<NMMapBranch> branches = map.SelectedBranches().Cast<NMMapBranch>().ToList();
            foreach (NMResource r in map.Document().Resources())
            {
                string name = r.Name();
                // Ticked only when at least one branch is selected and every selected branch holds
                // the name. With two branches of which one holds it, the item stays unticked.
                list.Items.Add(name, branches.Count > 0 && branches.All(b => Assigned(b).Contains(name)));
            }
            // With no selected branch there is nothing to assign to, so ticking is disabled.
            list.Enabled = branches.Count > 0;
            updating = false;
        }

        void HItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (updating || map == null)
                return;
            string name = (string)list.Items[e.Index];
            map.Group("Assign Resource", () => {
                foreach (NMMapBranch b in map.SelectedBranches())
                {
                    // The name is removed first and re-added when the new state is Checked, so it
                    // appears once and goes to the end. An emptied list is stored as null, not as
                    // an empty array.
                    List<string> names = Assigned(b);
                    names.Remove(name);
                    if (e.NewValue == CheckState.Checked)
                        names.Add(name);
                    b.Set(Key, names.Count == 0 ? null : NMObject.Array(names.Select(n => (NSString)n)), "GraphicNeedsRedraw");
                }
            });
        }
    }
}
