using System;

namespace ZendeRel.Tree {
    /// <summary>
    /// The selection change event args for a tree.
    /// </summary>
    public class TreeSelectionChangedEventArgs : EventArgs {
        /// <summary>
        /// The tree model puts these in TreePath order before creating the event, so the first node
        /// never comes after the last one.
        /// </summary>
        private TreeNode firstNode;
        private TreeNode lastNode;
        /// <summary>
        /// Taken from the model when the event fires.
        /// </summary>
        private bool isAdjusting;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="firstNode">The first node of the range
        /// of nodes whose selection has changed.
        /// </param>
        /// <param name="lastNode">The last node of the range
        /// of nodes whose selection has changed.
        /// </param>
        /// <param name="isAdjusting">
        /// If the selection changing event is part of a set of selection change
        /// events, e.g. made by dragging the mouse, this
        /// parameter indicates that some of these events may follow and further
        /// change the selection.
        /// </param>
        public TreeSelectionChangedEventArgs(TreeNode firstNode, TreeNode lastNode, bool isAdjusting)
       : base(){
            this.firstNode = firstNode;
            this.lastNode = lastNode;
            // Null is accepted here; the tree model never fires with a null first node.
            this.isAdjusting = isAdjusting;
        }

        /// <summary>
        /// Gets the first node of the range
        /// of nodes whose selection has changed.
        /// </summary>
        public TreeNode FirstNode {
            get { return firstNode; }
        }

        /// <summary>
        /// Gets the last node of the range
        /// of nodes whose selection has changed.
        /// </summary>
        public TreeNode LastNode {
            get { return lastNode; }
        }

        /// <summary>
        /// If the selection changing event is part of a set of selection change
        /// events, e.g. made by dragging the mouse, this
        /// parameter indicates that some of these events may follow and further
        /// change the selection.
        /// </summary>
        public bool IsAdjusting {
            get { return isAdjusting; }
        }
    }
}
