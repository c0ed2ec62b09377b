/*
 * Implements an ordered collection that keeps its items in a binary search tree supplied by a
 * subclass through CreateTree, and exposes it both as a set and as a read-only-indexed list. All
 * lookups, index queries and range enumerations go through the tree's Find, IndexOf and NodeAt,
 * then walk neighbouring nodes via their LeftValue and RightValue links. A read-only view shares
 * the same tree with the instance it came from and differs only in a flag that the mutating
 * methods check.
 */
using System;
using System.Collections.Generic;
using ZendeRel.Utils.Trees;

namespace ZendeRel.Utils
{
	public abstract class TreeSet<T>: IList<T>
	{
		private BinarySearchTree<T> tree;
		private bool isReadonly;

		/// <summary>
		/// Called from the constructor, so it runs before any derived constructor body and cannot
		/// rely on fields that body sets.
		/// </summary>
		internal abstract BinarySearchTree<T> CreateTree(Comparison<T> cmp);

		/// <summary>
		/// Passes a null comparison through to CreateTree.
		/// </summary>
		internal TreeSet()
			: this(null)
		{
		}

		internal TreeSet(Comparison<T> comparer)
		{
			tree = CreateTree(comparer);
		}

		internal BinarySearchTree<T> Tree
		{
			get { return tree; }
		}

		public Comparison<T> ElementComparison
		{
			get
			{
				return tree.Root.Compare;
			}
		}

		public TreeSet<T> AsReadonly()
		{
			// MemberwiseClone copies only the tree reference, so changes made through the original
			// set remain visible in the read-only copy.
			TreeSet<T> ret = (TreeSet<T>)this.MemberwiseClone();
			ret.isReadonly = true;
			return ret;
		}

		public void Add(params T[] items)
		{
			Add((IEnumerable<T>)items);
		}

		public void Add(IEnumerable<T> items)
		{
			foreach (T item in items)
				Add(item);
		}

		public T[] ToArray()
		{
			T[] ret = new T[Count];
			int index = 0;
			foreach (T item in this)
				ret[index++] = item;
			return ret;
		}

		/// <summary>
		/// Returns -1 for an empty set; otherwise uses the node Find lands on and steps back one
		/// index when the sign Find returns is negative.
		/// </summary>
		public int FloorIndex<K>(Comparison<K, T> comparer, K item)
		{
			if (comparer == null)
				throw new ArgumentNullException("cmp");

			if (this.Count == 0)
				return -1;

			Node<T> node;
			int cmp = tree.Find<K>(comparer, item, out node);
			int index = tree.IndexOf(node);

			// For example, if Find lands on index 3 with a negative result, the floor is index 2.
			if (cmp >= 0)
				return index;
			else
				return index - 1;

		}

		/// <summary>
		/// An empty set yields 0, the position where a first item would go.
		/// </summary>
		public int CeilingIndex<K>(Comparison<K, T> comparer, K item)
		{
			if (comparer == null)
				throw new ArgumentNullException("cmp");

			if (this.Count == 0)
				return 0;

			Node<T> node;
			int cmp = tree.Find<K>(comparer, item, out node);
			int index = tree.IndexOf(node);

			if (cmp < 0)
				return index;
			else if (cmp > 0)
				return index + 1;

			// It's 0, so it's equal, so traverse left as far we can
			while (node.LeftValue != null && 0 == comparer(item, node.LeftValue.Value))
				node = node.LeftValue;
			return tree.IndexOf(node);
		}


		public int FloorIndex(T item)
		{
			return FloorIndex<T>(tree.Root.Compare, item);
		}

		public int CeilingIndex(T item)
		{
			return CeilingIndex<T>(tree.Root.Compare, item);
		}

		public IEnumerable<T> GetMatches<K>(Comparison<K, T> comparer, K item)
		{
			if (comparer == null)
				throw new ArgumentNullException("cmp");

			Node<T> node;
			int cmp = tree.Find<K>(comparer, item, out node);

			// Only the run starting at the node Find returned and continuing rightward is yielded;
			// earlier equal nodes to its left are not visited.
			if (cmp != 0)
				yield break;
			yield return node.Value;

			while (node.RightValue != null && 0 == comparer(item, node.RightValue.Value))
				yield return (node = node.RightValue).Value;
		}

		public IEnumerable<T> GetMatches(T item)
		{
			Node<T> node;
			int cmp = tree.Find(item, out node);

			if (cmp != 0)
				yield break;
			yield return node.Value;

			while (node.RightValue != null && 0 == tree.Root.Compare(item, node.RightValue.Value))
				yield return (node = node.RightValue).Value;
		}

		public IEnumerable<T> ReversedEnumerable
		{
			get
			{
				foreach (Node<T> node in tree.Root.Reversed)
					yield return node.Value;
			}
		}

		public IEnumerable<T> GetEnumerable(T start)
		{
			Node<T> node;
			int cmp = tree.Find(start, out node);
			// A positive result means the landed node sorts before start, so iteration begins at
			// its right neighbour.
			if (cmp > 0)
				node = node.RightValue;
			while (node != null)
			{
				yield return node.Value;
				node = node.RightValue;
			}
		}

		public IEnumerable<T> GetEnumerable(T start, T end)
		{
			foreach (T item in GetEnumerable(start))
			{
				// The end bound is inclusive, and iteration stops at the first item past it.
				if (tree.Root.Compare(item, end) <= 0)
					yield return item;
				else
					yield break;
			}
		}

		public IEnumerable<T> GetEnumerableAt(int startIndex)
		{
			Node<T> node = tree.NodeAt(startIndex);
			while (node != null)
			{
				yield return node.Value;
				node = node.RightValue;
			}
		}

		public IEnumerable<T> GetReversedEnumerable(T start)
		{
			Node<T> node;
			int cmp = tree.Find(start, out node);
			// On an exact match, move rightward to the last equal item so the reverse walk yields
			// every item equal to start.
			if (cmp == 0)
			{
				Node<T> prev;
				while ((prev = node.RightValue) != null && 0 == tree.Root.Compare(prev.Value, start))
					node = prev;
			}
			// A negative result means the landed node sorts after start, so the walk begins at its
			// left neighbour.
			if (cmp < 0)
				node = node.LeftValue;
			while (node != null)
			{
				yield return node.Value;
				node = node.LeftValue;
			}
		}

		public IEnumerable<T> GetReversedEnumerable(T start, T end)
		{
			foreach (T item in GetReversedEnumerable(start))
			{
				if (tree.Root.Compare(item, end) >= 0)
					yield return item;
				else
					yield break;
			}
		}

		public IEnumerable<T> GetReversedEnumerableAt(int startIndex)
		{
			Node<T> node = tree.NodeAt(startIndex);
			while (node != null)
			{
				yield return node.Value;
				node = node.LeftValue;
			}
		}

		public int IndexOf(T item)
		{
			return tree.IndexOf(item);
		}

		/// <summary>
		/// Positions are set by ordering, so inserting at an arbitrary index is refused even when
		/// the set is writable.
		/// </summary>
		void IList<T>.Insert(int index, T item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			if (isReadonly)
				throw new InvalidOperationException("set is readonly");

			tree.RemoveAt(index);
		}

		public T this[int index]
		{
			get
			{
				return tree[index];
			}
		}

		T IList<T>.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public void Add(T item)
		{
			if (isReadonly)
				throw new InvalidOperationException("set is readonly");

			tree.Add(item);
		}

		public void Clear()
		{
			if (isReadonly)
				throw new InvalidOperationException("set is readonly");

			tree.Clear();
		}

		public bool Contains(T item)
		{
			return tree.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			tree.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return tree.Count; }
		}

		public bool IsReadOnly
		{
			get { return isReadonly; }
		}

		public bool Remove(T item)
		{
			if (isReadonly)
				throw new InvalidOperationException("set is readonly");
			return tree.Remove(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return tree.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
