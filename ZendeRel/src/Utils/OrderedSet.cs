using System;
using ZendeRel.Utils.Trees;

namespace ZendeRel.Utils
{
	/// <summary>
	/// A sorted set without duplicates: adding an element that compares equal to one already
	/// held replaces it.
	/// </summary>
	public class OrderedSet<T> : TreeSet<T>
	{
		public OrderedSet()
		{
		}

		public OrderedSet(Comparison<T> comparison)
			: base(comparison)
		{
		}

		internal override BinarySearchTree<T> CreateTree(Comparison<T> cmp)
		{
			return new RedBlackTree<T>(cmp, true);
		}
	}
}
