/*
 * Drives the outline window's toolbar: it enables or disables buttons whenever the outline
 * selection changes, and turns button clicks into edits of the outline tree or of the underlying
 * maps. Commands that create or delete branches work through the maps. They select the matching
 * graphics in each map, call the map's own create or delete operation, then refresh the outline
 * nodes. Grouping, moving, indenting and outdenting instead rearrange OutlineNode parents and
 * sibling indices directly. Helpers regroup the current selection by map, by parent, or into a
 * nested tree of wrapper nodes ordered by tree path.
 */
using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using ZendeRel.Tree;

namespace SyvoRa.Windows {
    public class OutlineBarManager : BarManager {
        /// <summary>
        /// Window whose view, selection and context every command reads; set once in the
        /// constructor.
        /// </summary>
        private OutlineWindow docWindow;

        public OutlineBarManager(OutlineWindow oWindow)
            : base(oWindow.DotBar) {
            docWindow = oWindow;

            docWindow.View.Selection.SelectionChanged +=
                Selection_SelectionChanged;
        }

        private void Selection_SelectionChanged(
            object sender, TreeSelectionChangedEventArgs e) {
            // A selected branch counts as a root when it equals its map's Root(). branchHasParent
            // ends up true only when every selected branch is a root, so the editing buttons below
            // are enabled only if at least one selected branch is not a map root.
            bool hasSelection = !docWindow.View.Selection.IsEmpty;
            bool branchHasParent = false;
            bool branchHasChildren = false;
            if (hasSelection) {
                bool hasRootInSel = false;
                foreach (OutlineNode node in docWindow.View.Selection.SelectedNodes) {
                    if (node.Branch != node.Branch.Map().Root()) {
                        hasRootInSel = true;
                    }
                    if (node.ChildNodes.Count > 0) {
                        branchHasChildren = true;
                    }
                }
                branchHasParent = !hasRootInSel;
            }
            bool hasNodes = docWindow.View.Nodes.Count > 0;

            GetButton("bAddChildren").Enabled = hasSelection;
            GetButton("bAddSibling").Enabled = hasSelection && !branchHasParent;
            GetButton("bDeleteSelection").Enabled = hasSelection && !branchHasParent;
            GetButton("bMoveUp").Enabled = hasSelection && !branchHasParent;
            GetButton("bMoveDown").Enabled = hasSelection && !branchHasParent;
            GetButton("bMoveLeft").Enabled = hasSelection && !branchHasParent;
            GetButton("bMoveRight").Enabled = hasSelection && !branchHasParent;
            GetButton("bIndent").Enabled = hasSelection && !branchHasParent;
            GetButton("bOutdent").Enabled = hasSelection && !branchHasParent;
            GetButton("bGroup").Enabled = hasSelection && !branchHasParent;
            // Ungroup also needs at least one selected node that has child nodes.
            GetButton("bUngroup").Enabled = hasSelection && !branchHasParent && branchHasChildren;
            GetButton("bExpand").Enabled = hasSelection;
            GetButton("bCollapse").Enabled = hasSelection;
            GetButton("bExpandCompletely").Enabled = hasSelection;
            GetButton("bCollapseCompletely").Enabled = hasSelection;
            // Expand All and Collapse All depend only on the outline having top-level nodes, not
            // on the selection.
            GetButton("bExpandAll").Enabled = hasNodes;
            GetButton("bCollapseAll").Enabled = hasNodes;
        }

        public OutlineWindow DocWindow {
            get { return docWindow; }
        }

        protected override void HDefinitionLoaded(object sender, EventArgs e) {
            // Recomputes every button state once the bar definition is loaded; the handler ignores
            // its arguments, so nulls are passed.
            Selection_SelectionChanged(null, null);
        }

        protected override void HItemClicked(object sender, EventArgs e) {
            ButtonItem sb = sender as ButtonItem;
            if (sb == null) {
                return;
            }
            // Dispatches on the button's Name. Clicks from items that are not a ButtonItem are
            // ignored, and Move Right and Indent share one action.
            switch (sb.Name) {
                case "bAddChildren":
                    AddBranch(false);
                    break;
                case "bAddSibling":
                    AddBranch(true);
                    break;
                case "bDeleteSelection":
                    Delete();
                    break;
                case "bMoveUp":
                    SiblingMove(true);
                    break;
                case "bMoveDown":
                    SiblingMove(false);
                    break;
                case "bMoveLeft":
                    MoveLeft();
                    break;
                case "bMoveRight":
                case "bIndent":
                    MoveRight();
                    break;
                case "bOutdent":
                    Outdent();
                    break;
                case "bGroup":
                    Group();
                    break;
                case "bUngroup":
                    Ungroup();
                    break;
                case "bExpand":
                    foreach (TreeNode node in docWindow.View.Selection.SelectedNodes) {
                        node.Expanded = true;
                    }
                    break;
                case "bCollapse":
                    foreach (TreeNode node in docWindow.View.Selection.SelectedNodes) {
                        node.Expanded = false;
                    }
                    break;
                case "bExpandCompletely":
                    foreach (TreeNode node in docWindow.View.Selection.SelectedNodes) {
                        RecurseExpanded(node, true);
                    }
                    break;
                case "bCollapseCompletely":
                    foreach (TreeNode node in docWindow.View.Selection.SelectedNodes) {
                        RecurseExpanded(node, false);
                    }
                    break;
                case "bExpandAll":
                    foreach (TreeNode node in docWindow.View.Nodes) {
                        RecurseExpanded(node, true);
                    }
                    break;
                case "bCollapseAll":
                    foreach (TreeNode node in docWindow.View.Nodes) {
                        RecurseExpanded(node, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Deletes map by map. Each map's graphic selection is cleared and replaced by the graphics
        /// of the selected branches belonging to that map: the main graphic for an NMFlexiBranch,
        /// else the enclosed text area. The map then deletes them. Afterwards the undo action is
        /// named and the outline nodes are refreshed.
        /// </summary>
        public void Delete() {
            if (docWindow.Context.GetMapsDocument() == null) {
                return;
            }
            TreeNode[] selItems = docWindow.View.Selection.SelectedNodes;
            if (selItems == null || selItems.Length == 0) {
                return;
            }
            foreach (NMMap m in docWindow.Context.GetMapsDocument().Maps()) {
                m.RemoveAllSelectedGraphics();
                foreach (TreeNode ndObj in selItems) {
                    OutlineNode on = (OutlineNode)ndObj;
                    NMMapBranch branch = on.Branch;
                    if (branch.Map() == m) {
                        var g = branch.MainGraphic() is NMFlexiBranch
                                    ? (NMGraphic)branch.MainGraphic()
                                    : branch.EnclosedTextArea();
                        g.TryToSelect();
                    }
                }
                m.PublicDeleteSelectedGraphics();
            }
            docWindow.Context.GetMapsDocument().UndoManager().SetActionName(new NSString(MsgStr.Delete));
            docWindow.View.RefreshNodes();
        }

        /// <summary>
        /// Groups the selection by map so each map creates all its new branches in one call, with
        /// that map's selected branches as anchors. When adding children, each anchor node is
        /// expanded so the new children show after RefreshNodes.
        /// </summary>
        public void AddBranch(bool sibling) {
            Dictionary<NMMap, List<OutlineNode>> nbm = GetSelectedNodeByMap(true);
            foreach (NMMap m in nbm.Keys) {
                List<OutlineNode> selection = nbm[m];
                if (selection.Count == 0) {
                    continue;
                }
                m.RemoveAllSelectedGraphics();
                foreach (OutlineNode on in selection) {
                    NMMapBranch branch = on.Branch;
                    NMGraphic g = branch.MainGraphic() is NMFlexiBranch
                                ? (NMGraphic)branch.MainGraphic() : branch.EnclosedTextArea();
                    g.TryToSelect();
                    if (!sibling) {
                        on.Expanded = true;
                    }
                }
                if (sibling) {
                    m.PublicCreateDefaultSiblings();
                } else {
                    m.PublicCreateDefaultChildren();
                }
            }
            docWindow.View.RefreshNodes();
        }

        /// <summary>
        /// Returns the selected nodes that have an outline parent, in selection order; the list is
        /// empty when nothing is selected.
        /// </summary>
        private List<OutlineNode> GetNotRootNode() {
            List<OutlineNode> selection = new List<OutlineNode>();
            TreeNode[] selItems = docWindow.View.Selection.SelectedNodes;
            if (selItems == null || selItems.Length == 0) {
                return selection;
            }
            foreach (TreeNode ndObj in selItems) {
                OutlineNode on = (OutlineNode)ndObj;
                if (on.Parent != null) {
                    selection.Add(on);
                }
            }
            return selection;
        }

        /// <summary>
        /// Buckets the selected nodes by the map that owns their branch, keeping selection order
        /// within each bucket. An empty dictionary means there is no selection.
        /// </summary>
        private Dictionary<NMMap, List<OutlineNode>> GetSelectedNodeByMap(bool withRoot) {
            Dictionary<NMMap, List<OutlineNode>> dicSelection = new Dictionary<NMMap, List<OutlineNode>>();
            TreeNode[] selItems = docWindow.View.Selection.SelectedNodes;
            if (selItems != null) {
                foreach (TreeNode ndObj in selItems) {
                    OutlineNode on = (OutlineNode)ndObj;
                    NMMapBranch branch = on.Branch;
                    NMMap map = branch.Map();
                    List<OutlineNode> selection;
                    if (!dicSelection.TryGetValue(map, out selection)) {
                        dicSelection[map] = selection = new List<OutlineNode>();
                    }
                    selection.Add(on);
                }
            }
            return dicSelection;
        }

        /// <summary>
        /// Grouping works inside the focused node's map and needs at least two selected nodes
        /// there. The focused branch is selected alone, then the map creates a default child (for a
        /// parentless branch) or a default sibling. The first branch the map reports as selected
        /// afterwards becomes the group branch, wrapped in an expanded, non-leaf OutlineNode.
        /// </summary>
        public void Group() {
            if (docWindow.View.Document == null) {
                return;
            }
            OutlineNode focNode = (OutlineNode)docWindow.View.FocusedNode;
            if (focNode == null) {
                return;
            }
            NMMap map = focNode.Branch.Map();
            Dictionary<NMMap, List<OutlineNode>> dicSelection = GetSelectedNodeByMap(false);
            List<OutlineNode> selectedNodes;
            dicSelection.TryGetValue(map, out selectedNodes);
            if (selectedNodes == null || selectedNodes.Count <= 1) {
                return;
            }
            map.RemoveAllSelectedGraphics();
            NMMapBranch branch = focNode.Branch;
            NMGraphic g = branch.MainGraphic() is NMFlexiBranch
                        ? (NMGraphic)branch.MainGraphic() : branch.EnclosedTextArea();
            g.TryToSelect();
            if (branch.Parent() == null) {
                map.PublicCreateDefaultChildren();
            } else {
                map.PublicCreateDefaultSiblings();
            }
            // If the map has no selected branch after the create call, the outline is left
            // unchanged.
            if (map.SelectedBranches().Count() == 0) {
                return;
            }
            NMMapBranch nbr = (NMMapBranch)map.SelectedBranches().ObjectAtIndex(0);
            OutlineNode groupNode = new OutlineNode(nbr);
            groupNode.Expanded = true;
            groupNode.IsLeaf = false;
            // The group node is inserted directly after the focused node in the outline (under a
            // focused root, as its last child). The selected nodes are then reparented under it in
            // selection order.
            if (focNode.Parent == null)
                focNode.ChildNodes.Add(groupNode);
            else
                focNode.Parent.ChildNodes.Insert(focNode.Parent.ChildNodes.IndexOf(focNode) + 1, groupNode);
            foreach (OutlineNode on in selectedNodes) {
                on.Parent = groupNode;
            }
        }

        /// <summary>
        /// Each selected non-root, non-leaf node has its children moved to its own parent, placed
        /// right after it in their current order.
        /// </summary>
        public void Ungroup() {
            List<OutlineNode> selection = GetNotRootNode();
            if (selection.Count == 0) {
                return;
            }
            foreach (OutlineNode on in selection) {
                if (!on.IsLeaf) {
                    OutlineNode parent = on.Parent;
                    int parentIndex = parent.ChildNodes.IndexOf(on);
                    // Iterates over a copy because reparenting alters the collection being read.
                    List<TreeNode> children = new List<TreeNode>(on.ChildNodes);
                    foreach (OutlineNode child in children) {
                        child.Parent = parent;
                        // parentIndex is incremented before each assignment. For a node at index 2
                        // with children A and B, A gets sibling index 3 and B gets 4.
                        child.SiblingIndex = parentIndex += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Groups the selected non-root nodes by parent and sorts each group by position among its
        /// siblings; for example, indices 3, 0, 1 become 0, 1, 3. No list is ever empty, which
        /// SiblingMove relies on when it reads siblings[0].
        /// </summary>
        private Dictionary<OutlineNode, List<OutlineNode>> GetOrderedBranchSelection() {
            Dictionary<OutlineNode, List<OutlineNode>> dicSelection = new Dictionary<OutlineNode, List<OutlineNode>>();
            TreeNode[] selItems = docWindow.View.Selection.SelectedNodes;
            if (selItems == null || selItems.Length == 0) {
                return dicSelection;
            }
            foreach (TreeNode node in selItems) {
                OutlineNode on = (OutlineNode)node;
                OutlineNode parent = on.Parent;
                if (parent != null) {

                    List<OutlineNode> selection;
                    if (!dicSelection.TryGetValue(parent, out selection)) {
                        selection = new List<OutlineNode>();
                        dicSelection[parent] = selection;
                    }
                    selection.Add(on);
                }
            }
            foreach (List<OutlineNode> siblings in dicSelection.Values) {
                siblings.Sort(delegate (OutlineNode on1, OutlineNode on2) {
                    int i1 = on1.Parent.ChildNodes.IndexOf(on1);
                    int i2 = on2.Parent.ChildNodes.IndexOf(on2);
                    return i1 - i2;
                });
            }
            return dicSelection;
        }

        /// <summary>
        /// Moves each selected node one place up or down within its parent, treating each parent's
        /// selected children as an ordered group.
        /// </summary>
        public void SiblingMove(bool up) {
            Dictionary<OutlineNode, List<OutlineNode>> dicSelection = GetOrderedBranchSelection();
            foreach (List<OutlineNode> siblings in dicSelection.Values) {
                if (up) {
                    // lastup is the lowest index the next node may move to, so a node already
                    // packed at the top or against the previous selected node stays. Example with
                    // selected indices 0, 1 and 3: nodes 0 and 1 stay, lastup becomes 2, and node
                    // 3 moves to 2.
                    int lastup = 0;
                    for (int i = 0; i < siblings.Count; i++) {
                        if (siblings[i].SiblingIndex > lastup) {
                            siblings[i].SiblingIndex -= 1;
                        }
                        lastup = siblings[i].SiblingIndex + 1;
                    }
                } else {
                    // Moving down walks the group from last to first. lastdown starts at the
                    // parent's last child index, so a node at the bottom, or directly above the
                    // node just processed, is not moved.
                    int lastdown = siblings[0].ParentCollection.Count - 1;
                    // The test reads i before the decrement, so the body sees i from Count - 1
                    // down to 0.
                    for (int i = siblings.Count; (i-- - 1) >= 0; ) {
                        if (siblings[i].SiblingIndex < lastdown) {
                            siblings[i].SiblingIndex += 2;
                        }
                        lastdown = siblings[i].SiblingIndex - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a forest of wrapper TreeNodes whose Value is a selected OutlineNode. Each wrapper
        /// nests under the wrapper of its nearest selected ancestor. It goes to the top level when
        /// the climb reaches a parentless ancestor that is not selected. Move commands can then
        /// move a selected subtree as one unit, and reach its selected descendants only when the
        /// top node cannot move.
        /// </summary>
        private TreeNodeCollection GetSelectionAsTree() {
            TreeNodeCollection selNodes = new TreeNodeCollection();
            TreeNode[] selItems = docWindow.View.Selection.SelectedNodes;
            if (selItems == null || selItems.Length == 0) {
                return selNodes;
            }
            Dictionary<OutlineNode, TreeNode> dicSelection = new Dictionary<OutlineNode, TreeNode>();
            foreach (TreeNode node in selItems) {
                OutlineNode on = (OutlineNode)node;
                dicSelection[on] = new TreeNode(on);
            }
            foreach (TreeNode node in selItems) {
                OutlineNode on = (OutlineNode)node;
                OutlineNode parent = on.Parent;
                if (parent != null) {
                    while (true) {
                        if (dicSelection.ContainsKey(parent)) {
                            dicSelection[parent].ChildNodes.Add(dicSelection[on]);
                            break;
                        } else if (parent.Parent == null) {
                            selNodes.Add(dicSelection[on]);
                            break;
                        }
                        parent = parent.Parent;
                    }
                }
            }
            return selNodes;
        }

        public void MoveRight() {
            TreeNodeCollection rootWrap = GetSelectionAsTree();
            // Wrappers are sorted in TreePath order before indenting.
            rootWrap.Sort(new WraperNodeComparer(true), true);
            MoveRight(rootWrap);
        }

        /// <summary>
        /// A node with a previous sibling becomes that sibling's child and takes its selected
        /// descendants along; for example, siblings A, B, C with B selected puts B under A. A node
        /// that is already first among its siblings stays, and its selected descendants are tried
        /// instead.
        /// </summary>
        private void MoveRight(TreeNodeCollection wrapperNodes) {
            foreach (TreeNode wrap in wrapperNodes) {
                OutlineNode on = (OutlineNode)wrap.Value;
                int curIndex = on.Parent.ChildNodes.IndexOf(on);
                if (curIndex > 0) {
                    OutlineNode newParent = (OutlineNode)on.Parent.ChildNodes[curIndex - 1];
                    on.Parent = newParent;
                } else {
                    MoveRight(wrap.ChildNodes);
                }
            }
        }

        public void MoveLeft() {
            TreeNodeCollection rootWrap = GetSelectionAsTree();
            // The false flag reverses the TreePath order used by MoveRight.
            rootWrap.Sort(new WraperNodeComparer(false), true);
            MoveLeft(rootWrap, false);
        }

        /// <summary>
        /// Same as MoveLeft, except that the siblings after each moved node become its children.
        /// </summary>
        public void Outdent() {
            TreeNodeCollection rootWrap = GetSelectionAsTree();
            rootWrap.Sort(new WraperNodeComparer(false), true);
            MoveLeft(rootWrap, true);
        }

        /// <summary>
        /// A node at the root, or directly under it, cannot move further out, so only its selected
        /// descendants are processed. Otherwise the node moves to its grandparent, at the old
        /// parent's index plus one. Example with reparentNextSiblings: P holds a, b, c and b is
        /// outdented; b follows P in P's parent, c becomes b's child, and a stays under P.
        /// </summary>
        private void MoveLeft(TreeNodeCollection wrapperNodes, bool reparentNextSiblings) {
            foreach (TreeNode wrap in wrapperNodes) {
                OutlineNode on = (OutlineNode)wrap.Value;
                if (on.Parent == null || on.Parent.Parent == null) {
                    MoveLeft(wrap.ChildNodes, reparentNextSiblings);
                } else {
                    OutlineNode oldParent = on.Parent;
                    OutlineNode newParent = oldParent.Parent;
                    // Both indices and the following siblings are read before on.Parent changes,
                    // since the move alters oldParent's children.
                    int cachedSiblingIndex = newParent.ChildNodes.IndexOf(oldParent);
                    int onIndex = oldParent.ChildNodes.IndexOf(on);
                    List<OutlineNode> nextSiblings = new List<OutlineNode>(oldParent.ChildNodes.Count);
                    if (reparentNextSiblings) {
                        for (int i = onIndex + 1; i < oldParent.ChildNodes.Count; i++) {
                            nextSiblings.Add((OutlineNode)oldParent.ChildNodes[i]);
                        }
                    }
                    on.Parent = newParent;
                    on.SiblingIndex = cachedSiblingIndex + 1;
                    foreach (OutlineNode sib in nextSiblings) {
                        sib.Parent = on;
                    }
                    // Leaf flags are recomputed for both nodes, and the moved node is expanded
                    // exactly when it now has children.
                    oldParent.IsLeaf = oldParent.ChildNodes.Count == 0;
                    on.IsLeaf = on.ChildNodes.Count == 0;
                    on.Expanded = !on.IsLeaf;
                }
            }
        }

        /// <summary>
        /// Post-order walk: descendants are set before the node itself. Leaf nodes are skipped, and
        /// their Expanded flag is left as is.
        /// </summary>
        private void RecurseExpanded(TreeNode node, bool expanded) {
            if (node.IsLeaf) {
                return;
            }
            foreach (TreeNode child in node.ChildNodes) {
                RecurseExpanded(child, expanded);
            }
            node.Expanded = expanded;
        }

        /// <summary>
        /// Orders wrapper nodes by the TreePath of the OutlineNode each one wraps. mul is 1 to keep
        /// TreePath.CompareTo's order and -1 to reverse it.
        /// </summary>
        class WraperNodeComparer : IComparer<TreeNode> {
            private int mul;

            public WraperNodeComparer(bool down) {
                mul = down ? 1 : -1;
            }

            public int Compare(TreeNode wrap1, TreeNode wrap2) {
                ZendeRel.Tree.TreePath path1 = ((OutlineNode)wrap1.Value).TreePath;
                ZendeRel.Tree.TreePath path2 = ((OutlineNode)wrap2.Value).TreePath;
                return mul * path1.CompareTo(path2);
            }
        }
    }
}
