using System;
using System.Collections.Generic;

namespace ZendeRel.Utils.Trees
{
	/// <summary>
	/// A node of a BinarySearchTree. Its links are indexed by NodePointer, so each left/right
	/// rule is written once for both sides. Size counts the nodes of its subtree, which gives
	/// the index operations.
	/// </summary>
	public class Node<T>
	{
		/// <summary>
		/// Indexed by NodePointer: Left, Parent, Right.
		/// </summary>
		internal readonly Node<T>[] Links = new Node<T>[3];
		internal readonly BinarySearchTree<T> Tree;
		/// <summary>
		/// Counts the nodes of this subtree, itself included, so a new leaf has 1.
		/// </summary>
		internal int Size = 1;
		internal bool Red;
		T value;

		internal Node(BinarySearchTree<T> tree, T value)
		{
			Tree = tree;
			this.value = value;
		}

		public T Value
		{
			get { return value; }
			internal set { this.value = value; }
		}

		internal Node<T> this[NodePointer p]
		{
			get { return Links[(int)p]; }
			set { Links[(int)p] = value; }
		}

		/// <summary>
		/// The element comparison of the tree this node belongs to.
		/// </summary>
		public int Compare(T item1, T item2)
		{
			return Tree.Comparison(item1, item2);
		}

		/// <summary>The in-order successor, or null after the last node.</summary>
		public Node<T> RightValue
		{
			get { return Step(NodePointer.Right); }
		}

		/// <summary>The in-order predecessor, or null before the first node.</summary>
		public Node<T> LeftValue
		{
			get { return Step(NodePointer.Left); }
		}

		/// <summary>
		/// The nodes of this subtree, last first. For the tree's Root this is the whole tree.
		/// </summary>
		public IEnumerable<Node<T>> Reversed
		{
			get
			{
				// The header Root holds no element. Its left child is the real top.
				Node<T> top = this == Tree.Root ? this[NodePointer.Left] : this;
				if (top == null)
					yield break;
				Node<T> first = Extreme(top, NodePointer.Left);
				// Walks back from the last node and stops at the subtree's first node, so it never
				// runs into nodes before this subtree.
				for (Node<T> n = Extreme(top, NodePointer.Right); n != null; n = n.LeftValue)
				{
					yield return n;
					if (n == first)
						yield break;
				}
			}
		}

		internal static Node<T> Extreme(Node<T> n, NodePointer side)
		{
			while (n[side] != null)
				n = n[side];
			return n;
		}

		Node<T> Step(NodePointer dir)
		{
			if (this[dir] != null)
				return Extreme(this[dir], dir == NodePointer.Left ? NodePointer.Right : NodePointer.Left);
			Node<T> n = this;
			Node<T> p = this[NodePointer.Parent];
			// Otherwise climb while coming up from the dir side. The first parent reached from the
			// other side is the next node.
			while (p != null && n == p[dir])
			{
				n = p;
				p = p[NodePointer.Parent];
			}
			// Reaching the header, or passing above it, means there is no next node.
			return p == Tree.Root ? null : p;
		}
	}

	/// <summary>
	/// An order-statistic binary search tree. Root is a header node that always exists; the real
	/// top node is its left child. Equal elements are kept side by side unless the tree is made
	/// unique, in which case adding an equal element replaces it.
	/// </summary>
	public abstract class BinarySearchTree<T> : IEnumerable<T>
	{
		readonly Node<T> root;
		readonly bool unique;
		internal readonly System.Comparison<T> Comparison;

		protected BinarySearchTree(System.Comparison<T> comparison, bool unique)
		{
			// A null comparison uses the default comparer of T.
			Comparison = comparison ?? Comparer<T>.Default.Compare;
			this.unique = unique;
			// The header holds default(T) and is never counted.
			root = new Node<T>(this, default(T));
		}

		public Node<T> Root
		{
			get { return root; }
		}

		internal Node<T> Top
		{
			get { return root[NodePointer.Left]; }
		}

		internal static int SizeOf(Node<T> n)
		{
			return n == null ? 0 : n.Size;
		}

		internal static bool IsRed(Node<T> n)
		{
			return n != null && n.Red;
		}

		public int Count
		{
			get { return SizeOf(Top); }
		}

		/// <summary>
		/// Walks down to the key and returns the sign of comparing the key against the node it
		/// stopped on. Of equal nodes the first is returned.
		/// </summary>
		public int Find<K>(Comparison<K, T> comparer, K key, out Node<T> node)
		{
			node = null;
			int result = -1;
			Node<T> equal = null;
			for (Node<T> n = Top; n != null; )
			{
				node = n;
				// Equal keys also descend left, so the leftmost equal node on the path is kept.
				result = comparer(key, n.Value);
				if (result == 0)
					equal = n;
				n = n[result > 0 ? NodePointer.Right : NodePointer.Left];
			}
			if (equal != null)
			{
				node = equal;
				return 0;
			}
			// With no match, this is the sign against the last node passed, where the key would
			// go. An empty tree gives -1 and a null node.
			return result;
		}

		public int Find(T item, out Node<T> node)
		{
			return Find<T>(root.Compare, item, out node);
		}

		public int IndexOf(Node<T> node)
		{
			// Rank is the left subtree size, plus the left size and the node itself for each
			// ancestor reached from its right. For example, 2 left nodes plus one right turn at a
			// parent with 3 left nodes gives 2 + 3 + 1 = 6.
			int index = SizeOf(node[NodePointer.Left]);
			for (Node<T> p = node[NodePointer.Parent]; p != root; node = p, p = p[NodePointer.Parent])
				if (node == p[NodePointer.Right])
					index += SizeOf(p[NodePointer.Left]) + 1;
			return index;
		}

		public int IndexOf(T item)
		{
			Node<T> node;
			// Gives the index of the first equal element, or -1 if there is none.
			return Count > 0 && Find(item, out node) == 0 ? IndexOf(node) : -1;
		}

		public Node<T> NodeAt(int index)
		{
			Node<T> n = Top;
			while (n != null)
			{
				// The left size is the rank within this subtree. Going right subtracts the left
				// part and this node.
				int left = SizeOf(n[NodePointer.Left]);
				if (index == left)
					return n;
				if (index < left)
					n = n[NodePointer.Left];
				else
				{
					index -= left + 1;
					n = n[NodePointer.Right];
				}
			}
			// An index out of range, negative included, gives null.
			return null;
		}

		public T this[int index]
		{
			get
			{
				Node<T> n = NodeAt(index);
				if (n == null)
					throw new ArgumentOutOfRangeException("index");
				return n.Value;
			}
		}

		public void Add(T item)
		{
			Node<T> parent = root;
			NodePointer side = NodePointer.Left;
			for (Node<T> n = Top; n != null; n = n[side])
			{
				int cmp = Comparison(item, n.Value);
				// In a unique tree an equal element replaces the stored value. Count is unchanged
				// and no rebalancing runs.
				if (cmp == 0 && unique)
				{
					n.Value = item;
					return;
				}
				parent = n;
				// Equal elements go right, after the existing ones, so equals keep their insertion
				// order.
				side = cmp < 0 ? NodePointer.Left : NodePointer.Right;
			}
			Node<T> node = new Node<T>(this, item);
			node[NodePointer.Parent] = parent;
			parent[side] = node;
			// Sizes are raised along the path before rebalancing, because rotations rebuild sizes
			// from the children.
			for (Node<T> p = parent; p != root; p = p[NodePointer.Parent])
				p.Size++;
			Inserted(node);
		}

		public bool Remove(T item)
		{
			Node<T> node;
			// Only the first equal element is removed.
			if (Count == 0 || Find(item, out node) != 0)
				return false;
			RemoveNode(node);
			return true;
		}

		public void RemoveAt(int index)
		{
			Node<T> node = NodeAt(index);
			if (node == null)
				throw new ArgumentOutOfRangeException("index");
			RemoveNode(node);
		}

		void RemoveNode(Node<T> node)
		{
			// A node with two children takes its successor's value, and the successor, which has
			// at most one child, is unlinked instead.
			if (node[NodePointer.Left] != null && node[NodePointer.Right] != null)
			{
				Node<T> next = node.RightValue;
				// Values move, not nodes: a Node held outside may now hold its successor's value.
				node.Value = next.Value;
				node = next;
			}
			// Size 0 first: the node stays linked during Removing, and the rotations there count
			// it as nothing.
			node.Size = 0;
			for (Node<T> p = node[NodePointer.Parent]; p != root; p = p[NodePointer.Parent])
				p.Size--;
			Removing(node);
			// A node with at most one child is replaced by that child, or by null for a leaf.
			Replace(node, node[NodePointer.Left] ?? node[NodePointer.Right]);
		}

		/// <summary>Puts child in the place of node under node's parent.</summary>
		internal void Replace(Node<T> node, Node<T> child)
		{
			Node<T> p = node[NodePointer.Parent];
			// For the top node, p is the header, whose Left is set.
			p[p[NodePointer.Left] == node ? NodePointer.Left : NodePointer.Right] = child;
			if (child != null)
				child[NodePointer.Parent] = p;
		}

		/// <summary>Rebalancing hook, called after a new leaf is linked in.</summary>
		internal virtual void Inserted(Node<T> node)
		{
		}

		/// <summary>Rebalancing hook, called before a node with at most one child is unlinked.</summary>
		internal virtual void Removing(Node<T> node)
		{
		}

		public void Clear()
		{
			// Drops all nodes at once. The header stays.
			root[NodePointer.Left] = null;
		}

		public bool Contains(T item)
		{
			return IndexOf(item) >= 0;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			// Writes Count items in order, so the array needs that much room from arrayIndex.
			foreach (T item in this)
				array[arrayIndex++] = item;
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (Node<T> n = Top == null ? null : Node<T>.Extreme(Top, NodePointer.Left); n != null; n = n.RightValue)
				yield return n.Value;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
