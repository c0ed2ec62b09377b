using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI.Text;
using ZendeRel.Controls;
using ZendeRel.Text;
using ZendeRel.Tree;
using TreeNode = ZendeRel.Tree.TreeNode;
using TreeNodeCollection = ZendeRel.Tree.TreeNodeCollection;
using TreeView = ZendeRel.Tree.TreeView;

namespace MineTro.GUI
{
    /// <summary>
    /// The outline of a document: a node per branch, one tree per map (only FilterMap's when
    /// set). The tree follows the model as it changes; moving a node moves its branch, and
    /// editing a node's text edits the branch's.
    /// </summary>
    public class OutlineView : TreeView
    {
        NMMapsDoc doc;
        NMMap filter;

        public OutlineView()
        {
            Cells.DefaultValue = new OutlineCell();
            Selection.SelectionMode = TreeSelectionMode.Multiple;
            NSNotificationCenter.cls_DefaultCenter().Notification += OnModelNotification;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) NSNotificationCenter.cls_DefaultCenter().Notification -= OnModelNotification;
            base.Dispose(disposing);
        }

        public NMMapsDoc Document
        {
            get { return doc; }
            set
            {
                if (doc == value && value != null) return;
                doc = value;
                Nodes = null;
                Sync();
                foreach (TreeNode r in Nodes) if (!r.IsLeaf) r.Expanded = true;
            }
        }

        /// <summary>The map whose tree alone is shown; null shows every map.</summary>
        public NMMap FilterMap
        {
            get { return filter; }
            set { if (filter != value) { filter = value; Sync(); } }
        }

        public void StopEditing()
        {
            if (IsEditing) EditorManager.StopEditing();
        }

        /// <summary>Brings the nodes in line with the model, then lays them out again.</summary>
        public new void RefreshNodes()
        {
            Sync();
            base.RefreshNodes();
        }

        void OnModelNotification(NSNotification n)
        {
            NMObject o = n.Object() as NMObject;
            if (doc != null && o != null && o.Doc == doc && !IsDisposed) Sync();
        }

        /// <summary>Keeps a node for each branch shown, reusing the node a branch already has so
        /// that nodes keep their identity, selection and expansion as branches move.</summary>
        void Sync()
        {
            var roots = doc == null ? new List<NMMapBranch>() : doc.Maps().Cast<NMMap>()
                .Where(m => filter == null || m == filter || !doc.Maps().ContainsObject(filter)).Select(m => m.Root()).ToList();
            var existing = new Dictionary<NMMapBranch, OutlineNode>();
            Collect(Nodes, existing);
            TreeNode[] selected = Selection.SelectedNodes ?? new TreeNode[0];
            Reconcile(Nodes, roots, existing);
            var keep = selected.Where(s => s.ParentCollection != null && !Selection.IsSelected(s)).ToArray();
            if (keep.Length > 0) Selection.AddNodes(keep);
        }

        static void Collect(TreeNodeCollection c, Dictionary<NMMapBranch, OutlineNode> into)
        {
            foreach (OutlineNode n in c.OfType<OutlineNode>())
            {
                if (!into.ContainsKey(n.Branch)) into[n.Branch] = n;
                if (n.loaded) Collect(n.ChildNodes, into);
            }
        }

        internal static void Reconcile(TreeNodeCollection c, IList<NMMapBranch> want, Dictionary<NMMapBranch, OutlineNode> existing)
        {
            for (int i = 0; i < want.Count; i++)
            {
                OutlineNode n = i < c.Count ? c[i] as OutlineNode : null;
                if (n == null || n.Branch != want[i])
                {
                    if (!existing.TryGetValue(want[i], out n)) n = new OutlineNode(want[i]);
                    existing[want[i]] = n;
                    c.Insert(i, n);
                }
                n.Update(existing);
            }
            while (c.Count > want.Count) c.RemoveAt(c.Count - 1);
        }

        /// <summary>Moves a branch under parent at index, undoably; link lines stay within a map.</summary>
        internal static void Move(NMMapBranch b, NMMapBranch parent, int index)
        {
            NMMap from = b.Map(), to = parent.Map();
            NMMapBranch old = b.Parent();
            if (old == null || b.Subtree().Contains(parent)) return;
            int oldIndex = old.children.IndexOf(b);
            if (old == parent && index > oldIndex) index--;
            if (old == parent && index == oldIndex) return;
            if (from != to)
            {
                from.Document().Group("Move Branch", () => { from.RemoveBranch(b); to.AddBranch(b, parent, Math.Min(index, parent.children.Count)); });
                return;
            }
            from.Group("Move Branch", () => Replace(b, parent, index));
        }

        static void Replace(NMMapBranch b, NMMapBranch parent, int index)
        {
            NMMap m = b.Map();
            NMMapBranch old = b.Parent();
            int oldIndex = old.children.IndexOf(b);
            m.Detach(b);
            m.Attach(b, parent, Math.Min(index, parent.children.Count));
            m.Undoable(() => Replace(b, old, oldIndex));
            m.Post("GraphicNeedsRedraw");
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            TreeLocation l = HitTest(PointToClient(new Point(e.X, e.Y)));
            TreeNode[] dragged = e.Data.GetData(typeof(TreeNode[])) as TreeNode[];
            if (e.Effect != DragDropEffects.None || dragged == null || l == null) return;
            if (!dragged.OfType<OutlineNode>().Any(d => d.Branch.Subtree().Contains(((OutlineNode)l.Node).Branch)))
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>Dropped nodes become the last children of the node they are dropped on.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            TreeLocation l = HitTest(PointToClient(new Point(e.X, e.Y)));
            TreeNode[] dragged = e.Data.GetData(typeof(TreeNode[])) as TreeNode[];
            if (l == null || dragged == null) return;
            foreach (OutlineNode n in dragged.OfType<OutlineNode>()) n.Parent = (OutlineNode)l.Node;
        }
    }

    /// <summary>The outline node of a branch; its children are made when first asked for.</summary>
    public class OutlineNode : TreeNode
    {
        internal bool loaded;

        public OutlineNode(NMMapBranch branch) : base(Title(branch))
        {
            Branch = branch;
            base.IsLeaf = branch.CountOfChildren() == 0;
        }

        /// <summary>The branch's text after its outline number, as the map shows it.</summary>
        static string Title(NMMapBranch b)
        {
            string n = MapLayout.OutlineNumber(b);
            return ((n == null ? "" : n + " ") + NMHelper.GetText(b)).Replace('\n', ' ');
        }

        public NMMapBranch Branch { get; private set; }

        public override TreeNodeCollection ChildNodes
        {
            get
            {
                if (!loaded)
                {
                    loaded = true;
                    OutlineView.Reconcile(base.ChildNodes, Branch.Children().Cast<NMMapBranch>().ToList(), new Dictionary<NMMapBranch, OutlineNode>());
                }
                return base.ChildNodes;
            }
        }

        internal void Update(Dictionary<NMMapBranch, OutlineNode> existing)
        {
            string t = Title(Branch);
            if (!Equals(Value, t)) Value = t;
            bool leaf = Branch.CountOfChildren() == 0;
            if (leaf && !IsLeaf) base.IsLeaf = true;
            if (!leaf && IsLeaf) base.IsLeaf = false;
            // A node whose branch received a branch that has a node elsewhere shows it at once.
            if (!loaded && Branch.Children().Cast<NMMapBranch>().Any(existing.ContainsKey)) loaded = true;
            if (loaded) OutlineView.Reconcile(base.ChildNodes, Branch.Children().Cast<NMMapBranch>().ToList(), existing);
        }

        /// <summary>The parent node; setting it makes the branch the last child of that node's
        /// branch, and opens that node so the moved one stays in sight.</summary>
        public new OutlineNode Parent
        {
            get { return base.Parent as OutlineNode; }
            set { if (value != null) { OutlineView.Move(Branch, value.Branch, (int)value.Branch.CountOfChildren()); value.Expanded = true; } }
        }

        /// <summary>The place among the siblings; setting it moves the branch in front of the
        /// sibling now at that place (so the current place plus two moves it down by one).</summary>
        public int SiblingIndex
        {
            get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); }
            set { if (Branch.Parent() != null) OutlineView.Move(Branch, Branch.Parent(), Math.Max(0, value)); }
        }
    }

    /// <summary>Shows a node's text and edits its branch's rich text in a text view.</summary>
    class OutlineCell : DefaultTreeCell<TextView>
    {
        public OutlineCell()
        {
            EditorType = EditorType.Bulk;
            Control.KeyDown += delegate (object s, KeyEventArgs e) {
                if (e.KeyData == Keys.Return) { e.Handled = true; EditingTree.EditorManager.StopEditing(); }
                else if (e.KeyData == Keys.Escape) { e.Handled = true; EditingTree.EditorManager.CancelEditing(); }
            };
        }

        NMMapBranch Branch { get { return ((OutlineNode)EditingNode).Branch; } }

        public override object EditingValue
        {
            get { return Control.Text; }
            set { Control.Document = NSStringDocument.GetDocument(Branch.EnclosedTextArea().Text()); Control.SelectAll(); }
        }

        /// <summary>A branch without text still gets a cell of one line that can be clicked.</summary>
        public override Size Measure(TreeNode node)
        {
            Size s = base.Measure(node);
            return new Size(Math.Max(s.Width, 2 * Font.Height), Math.Max(s.Height, Font.Height));
        }

        public override Rectangle EditRect(TreeCellEventArgs e)
        {
            Rectangle r = e.CellRect;
            return new Rectangle(r.X, r.Y - 2, Math.Max(160, r.Width + 40), r.Height + 6);
        }

        /// <summary>Once laid out, a text with pictures gets the height it needs.</summary>
        public override void EditingStarted()
        {
            Control.Height = Math.Max(Control.Height, Control.ViewSize.Height + Control.Height - Control.ClientSize.Height);
        }

        public override void EditingStopped()
        {
            NMTextArea t = Branch.EnclosedTextArea();
            NSAttributedString s = NSStringDocument.GetAttributedString(Control.Document);
            t.Group("Typing", () => t.SetText(s));
        }
    }
}
