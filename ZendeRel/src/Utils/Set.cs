using System.Collections;
using System.Collections.Generic;

namespace ZendeRel.Utils
{
	/// <summary>An unordered set.</summary>
	public class Set<T> : HashSet<T>
	{
		public void Add(params T[] items)
		{
			Add((IEnumerable<T>)items);
		}

		public void Add(IEnumerable<T> items)
		{
			UnionWith(items);
		}

		public T[] ToArray()
		{
			T[] ret = new T[Count];
			CopyTo(ret, 0);
			return ret;
		}
	}

	/// <summary>A read-only view of a list that lists its last item first.</summary>
	public class ReversedReadOnlyList<T> : IEnumerable<T>
	{
		readonly IList<T> list;

		public ReversedReadOnlyList(IList<T> list)
		{
			this.list = list;
		}

		public int Count
		{
			get { return list.Count; }
		}

		public T this[int index]
		{
			get { return list[list.Count - 1 - index]; }
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = list.Count; i-- > 0; )
				yield return list[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>A weak reference that hands back its target typed.</summary>
	public class WeakReference<T> : System.WeakReference where T : class
	{
		public WeakReference(T target)
			: base(target)
		{
		}

		/// <summary>The target, or null once it has been collected.</summary>
		public T TypedTarget
		{
			get { return Target as T; }
		}
	}
}
