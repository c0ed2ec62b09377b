using System;
using System.Collections.Generic;
using ZendeRel.Utils;

namespace ZendeRel.Tree {
    /// <summary>
    /// This is an improvement of the TreeSelectionModel of JFC.
    /// </summary>
    public class TreeSelectionModel {
        // The selection mode
        private TreeSelectionMode mode = TreeSelectionMode.Multiple;
        // Tree selection change event handler
        private TreeSelectionChangedHandler cl;
        /// <summary>
        /// An unordered set; the first and last nodes are found by comparing TreePath values each
        /// time.
        /// </summary>
        private ZendeRel.Utils.Set<TreeNode> selectedNodes = new ZendeRel.Utils.Set<TreeNode>();
        
        // Is adjusting indicator
        private bool isAdjusting;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public TreeSelectionModel() {
        }

        /// <summary>
        /// Fires an event to notify anyone interested.
        /// </summary>
        protected void OnSelectionChanged(TreeNode n) {
            OnSelectionChanged(n, n);
        }

        /// <summary>
        /// Fires an event to notify anyone interested.
        /// </summary>
        protected void OnSelectionChanged(TreeNode n1, TreeNode n2) {
            // A single node is reported as a range from the node to itself.
            if (n2 == null) {
                n2 = n1;
            }
            // No event fires without a node, for example when an empty selection is cleared.
            if (n1 == null) {
                return;
            }
            // Puts the pair in tree order, so listeners always get the earlier node first.
            if (n1 != n2 && n2.TreePath < n1.TreePath) {
                TreeNode swap = n1;
                n1 = n2;
                n2 = swap;
            }
            OnSelectionChanged(new TreeSelectionChangedEventArgs(n1, n2, IsAdjusting));
        }

        /// <summary>
        /// Fires an event to notify anyone interested.
        /// </summary>
        protected virtual void OnSelectionChanged(TreeSelectionChangedEventArgs e) {
            if (cl != null) {
                cl(this, e);
            }
        }

        public event TreeSelectionChangedHandler SelectionChanged {
            add {
                cl += value;
            }
            remove {
                cl -= value;
            }
        }

        /// <summary>
        /// Gets or sets the selection mode.
        /// </summary>
        public virtual TreeSelectionMode SelectionMode {
            get {
                return mode;
            }
            set {
                if (mode == value) return;
                // The selection is cleared before the new mode is set, so the clearing event still
                // sees the old mode.
                Clear();
                mode = value;
            }
        }

        /// <summary>
        /// Returns the first selected node of all selections.
        /// </summary>
        public TreeNode FirstNode {
            get {
                // Empty selection returns null; each call compares the TreePath of every selected
                // node.
                TreeNode result = null;
                TreePath minPath = null;
                TreePath path;
                foreach (TreeNode n in selectedNodes) {
                    if (result == null) {
                        result = n;
                        minPath = result.TreePath;
                    } else {
                        path = n.TreePath;
                        if (path < minPath) {
                            result = n;
                            minPath = path;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the last selected node of all selections.
        /// </summary>
        public TreeNode LastNode {
            get {
                TreeNode result = null;
                TreePath maxPath = null;
                TreePath path;
                foreach (TreeNode n in selectedNodes) {
                    if (result == null) {
                        result = n;
                        maxPath = result.TreePath;
                    } else {
                        path = n.TreePath;
                        if (path > maxPath) {
                            result = n;
                            maxPath = path;
                        }
                    }
                }
                return result;
            }
        }


        /// <summary>
        /// Returns true, if the specified node is selected.
        /// </summary>
        public virtual bool IsSelected(TreeNode node) {
            return selectedNodes.Contains(node);
        }

        /// <summary>
        /// Gets or sets the currently selected nodes.
        /// </summary>
        public TreeNode[] SelectedNodes {
            get {
                // Returns a new array; changing it leaves the selection unchanged.
                return selectedNodes.ToArray();
            }
            set {
                SetNodes(value);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected node.
        /// </summary>
        public TreeNode SelectedNode {
            get {
                // Returns whichever node the set enumerates first, not the first in tree order.
                foreach (TreeNode n in selectedNodes) {
                    return n;
                }
                return null;
            }
            set {
                if (value == null) {
                    Clear();
                    return;
                }
                SetNodes(value);
            }
        }

        /// <summary>
        /// Adds the specified nodes to the current selection.
        /// </summary>
        public virtual void AddNodes(params TreeNode[] nodes) {
            // Null leaves the selection as it is and fires no event; an empty array still fires.
            if (nodes == null) return;
            switch (mode) {
                case TreeSelectionMode.Multiple :
                    selectedNodes.Add(nodes);
                    break;
                case TreeSelectionMode.Single :
                default :
                    selectedNodes.Clear();
                    // select only the child node
                    if (nodes.Length > 0) {
                        // In Single mode only the last node passed in is kept, e.g. a path from
                        // root to child selects the child.
                        selectedNodes.Add(nodes[nodes.Length - 1]);
                    }
                    break;
            }
            // Reports the span of the whole resulting selection, not only the nodes just added.
            OnSelectionChanged(FirstNode, LastNode);
        }

        /// <summary>
        /// Sets the currently selected nodes.
        /// </summary>
        public void SetNodes(params TreeNode[] nodes) {
            bool wasAdjusting = IsAdjusting;
            // The clear is marked as adjusting, since the add event for the new nodes follows
            // right after.
            IsAdjusting = true;
            try {
                Clear();
            } finally {
                IsAdjusting = wasAdjusting;
            }
            AddNodes(nodes);
        }

        /// <summary>
        /// Clears the selections.
        /// </summary>
        public void Clear() {
            TreeNode firstNode = this.FirstNode;
            // The bounds are read before clearing, because the properties depend on the set.
            TreeNode lastNode = LastNode;

            selectedNodes.Clear();
            OnSelectionChanged(firstNode, lastNode);
        }

        /// <summary>
        /// Removes the specified node from the current selection.
        /// </summary>
        /// <param name="node"></param>
        public virtual void Remove(TreeNode node) {
            // A node that was not selected fires no event.
            if (!selectedNodes.Contains(node)) {
                return;
            }
            selectedNodes.Remove(node);
            OnSelectionChanged(node);
        }

        /// <summary>
        /// Returns true, if the selection is empty.
        /// </summary>
        public virtual bool IsEmpty {
            get {
                return selectedNodes.Count == 0;
            }
        }

        /// <summary>
        /// If the selection changing is part of a set of selection change
        /// events, e.g. made by dragging the mouse, this
        /// adjustment property may indicate that some of these events may follow.
        /// </summary>
        public virtual bool IsAdjusting {
            get { return isAdjusting; }
            set {
                if (isAdjusting == value) return;
                isAdjusting = value;
            }
        }
    }
}
