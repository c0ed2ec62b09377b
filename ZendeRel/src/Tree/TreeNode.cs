/*
 * Models a tree whose changes can be observed. Each TreeNode keeps its children in a
 * TreeNodeCollection made on first use, and a back link, parentCollection, to the collection that
 * holds it. Each collection's Owner points to the node whose children it holds. A node reports its
 * own changes to the collection that holds it, and TreeNodeCollection.Fire passes each event up
 * through the owners' collections, so a top collection's TreeChanged sees changes anywhere below
 * it. TreePath turns a node's place into a chain of indexes, ordered as the nodes are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ZendeRel.Tree
{
    /// <summary>
    /// A node of a TreeView: a value with an image and a tag, and child nodes. A node is a leaf
    /// (no expand handle) until IsLeaf is cleared. Each change is reported to its collection.
    /// </summary>
    public class TreeNode
    {
        object value;
        protected Image ImageField;
        /// <summary>
        /// Starts true, so ExpandAll and a recursive Sort skip a new node's children until this is
        /// cleared.
        /// </summary>
        bool isLeaf = true;
        bool expanded;
        TreeNodeCollection childNodes;
        /// <summary>
        /// Set only by TreeNodeCollection.Insert and RemoveAt. It is null while the node is in no
        /// collection, and OnChanged then reports nothing.
        /// </summary>
        internal TreeNodeCollection parentCollection;

        public TreeNode()
        {
        }

        public TreeNode(object value)
        {
            this.value = value;
        }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // Unlike Expanded, this fires even when the value is unchanged.
                OnChanged(TreeEventType.NodeChanged);
            }
        }

        public virtual Image Image
        {
            get { return ImageField; }
            set
            {
                ImageField = value;
                OnChanged(TreeEventType.NodeChanged);
            }
        }

        public object Tag { get; set; }

        public bool IsLeaf
        {
            get { return isLeaf; }
            set
            {
                isLeaf = value;
                OnChanged(TreeEventType.HierarchyChanged);
            }
        }

        /// <summary>The children; an empty collection is made on first use.</summary>
        public virtual TreeNodeCollection ChildNodes
        {
            get
            {
                if (childNodes == null)
                    childNodes = new TreeNodeCollection { Owner = this };
                return childNodes;
            }
            set
            {
                // The old collection is detached only if it still names this node as owner.
                if (childNodes != null && childNodes.Owner == this)
                    childNodes.Owner = null;
                childNodes = value;
                // Setting null makes the next get create a fresh empty collection.
                if (value != null)
                    value.Owner = this;
                OnChanged(TreeEventType.HierarchyChanged);
            }
        }

        public virtual bool Expanded
        {
            get { return expanded; }
            set
            {
                // Skipping unchanged values means ExpandAll raises no events for nodes that are
                // already expanded.
                if (expanded == value)
                    return;
                expanded = value;
                OnChanged(TreeEventType.ExpandedChanged);
            }
        }

        /// <summary>The collection holding the node; setting it moves the node there.</summary>
        public TreeNodeCollection ParentCollection
        {
            get { return parentCollection; }
            set
            {
                // Setting null only removes the node; Add would move it on its own anyway, since
                // Insert detaches the node first.
                if (parentCollection == value)
                    return;
                if (parentCollection != null)
                    parentCollection.Remove(this);
                if (value != null)
                    value.Add(this);
            }
        }

        public TreeNode Parent
        {
            // Null both for top nodes, whose collection has no Owner, and for detached nodes.
            get { return parentCollection == null ? null : parentCollection.Owner; }
        }

        public TreePath TreePath
        {
            // A new snapshot on each get; it goes stale once siblings are inserted or removed.
            get { return new TreePath(this); }
        }

        protected void OnChanged(TreeEventType type)
        {
            if (parentCollection != null)
                parentCollection.Fire(new TreeEventArgs(type, this));
        }
    }

    public class TreeNodeCollection : IEnumerable<TreeNode>
    {
        readonly List<TreeNode> list = new List<TreeNode>();

        /// <summary>The node these are the children of; null for the top nodes.</summary>
        public TreeNode Owner { get; internal set; }

        /// <summary>Raised for changes of these nodes and of every node below them.</summary>
        public event TreeEventHandler TreeChanged;

        internal void Fire(TreeEventArgs e)
        {
            // Local handlers run first, then each higher collection in turn, until a collection
            // with no Owner or with a detached owner is reached.
            if (TreeChanged != null)
                TreeChanged(this, e);
            if (Owner != null && Owner.parentCollection != null)
                Owner.parentCollection.Fire(e);
        }

        public int Count
        {
            get { return list.Count; }
        }

        public TreeNode this[int index]
        {
            get { return list[index]; }
        }

        public int IndexOf(TreeNode node)
        {
            return list.IndexOf(node);
        }

        public void Add(TreeNode node)
        {
            Insert(list.Count, node);
        }

        public void Insert(int index, TreeNode node)
        {
            if (node.parentCollection != null)
            {
                // Moving a node later in the same list: in [A,B,C], Insert(3, A) turns 3 into 2,
                // so once A is removed ([B,C]) it lands at the end. Index 3 would be past Count
                // and throw.
                if (node.parentCollection == this && IndexOf(node) < index)
                    index--;
                // A move therefore raises NodeRemoved, then NodeAdded.
                node.parentCollection.Remove(node);
            }
            list.Insert(index, node);
            // Set before Fire, so handlers already see the new Parent and TreePath.
            node.parentCollection = this;
            Fire(new TreeEventArgs(TreeEventType.NodeAdded, node));
        }

        public bool Remove(TreeNode node)
        {
            int i = IndexOf(node);
            if (i < 0)
                return false;
            RemoveAt(i);
            return true;
        }

        public void RemoveAt(int index)
        {
            TreeNode node = list[index];
            list.RemoveAt(index);
            // Cleared before firing, so the event bubbles through this collection's owners and
            // handlers see the node as detached.
            node.parentCollection = null;
            Fire(new TreeEventArgs(TreeEventType.NodeRemoved, node));
        }

        public void Clear()
        {
            // Removes from the end, one NodeRemoved event per node.
            while (list.Count > 0)
                RemoveAt(list.Count - 1);
        }

        /// <summary>Expands every node that is not a leaf, all the way down.</summary>
        public void ExpandAll()
        {
            // Iterates over a copy, so handlers that change the list during an Expanded event
            // don't break the loop.
            foreach (TreeNode n in list.ToArray())
            {
                if (n.IsLeaf)
                    continue;
                n.Expanded = true;
                // Reading ChildNodes creates an empty collection if there was none.
                n.ChildNodes.ExpandAll();
            }
        }

        /// <summary>The first node whose Value equals value, or null.</summary>
        public TreeNode FindByValue(object value)
        {
            // The static Equals accepts nulls, so searching for null finds the first node whose
            // Value is null.
            return list.Find(n => Equals(n.Value, value));
        }

        public void Sort(IComparer<TreeNode> comparer, bool recursive)
        {
            list.Sort(comparer);
            if (recursive)
                foreach (TreeNode n in list)
                    if (!n.IsLeaf)
                        n.ChildNodes.Sort(comparer, true);
            // In a recursive sort each child collection fires first; the event here carries Owner,
            // which is null for the top collection.
            Fire(new TreeEventArgs(TreeEventType.HierarchyChanged, Owner));
        }

        public IEnumerator<TreeNode> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The place of a node as the indexes from the top collection down. Paths compare in the
    /// order the nodes are shown: a parent before its children.
    /// </summary>
    public class TreePath : IComparable<TreePath>
    {
        readonly int[] indexes;

        public TreePath(TreeNode node)
        {
            List<int> l = new List<int>();
            // Collects indexes from the node up to its top collection. A top node gets one index;
            // a detached node gets an empty path.
            for (TreeNode n = node; n != null && n.ParentCollection != null; n = n.Parent)
                l.Insert(0, n.ParentCollection.IndexOf(n));
            indexes = l.ToArray();
        }

        public int CompareTo(TreePath other)
        {
            // A null path sorts before every path.
            if ((object)other == null)
                return 1;
            // [1] vs [0,5] gives 1-0=1, so it comes later; [0,2] vs [0,2,1] ties here, and the
            // lengths then give -1, putting the parent first.
            for (int i = 0; i < indexes.Length && i < other.indexes.Length; i++)
                if (indexes[i] != other.indexes[i])
                    return indexes[i] - other.indexes[i];
            return indexes.Length - other.indexes.Length;
        }

        public static bool operator <(TreePath a, TreePath b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(TreePath a, TreePath b)
        {
            return a.CompareTo(b) > 0;
        }
    }
}
