/*
 * Gives NSArray a managed backing list and exposes it to .NET as an ICollection. The list objects
 * holds the elements, and Count, ObjectAtIndex, the CopyTo overloads and the enumerator all read
 * through it. NSMutableArray writes into the same list. Element equality goes through
 * NSObject.Equal, so IsEqual on the elements decides searches and comparisons.
 */
using System;
using SCG=System.Collections.Generic;
using System.Collections;

namespace GNUstep.Foundation
{
	public partial class NSArray : NSObject, INSCopying, INSMutableCopying, INSCoding, ICollection {
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSArray (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSArray");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSArray (objc_object *oid)
			: base(oid)
		{
		}

		public NSArray()
		{
		}

		/// <summary>
		/// Copies NSArray to System.Collections.IList
		/// </summary>
		/// <param name="list">System.Collections.IList</param>
		public virtual void CopyTo(System.Collections.IList list)
		{
			if (list == null)
				throw new ArgumentNullException();
			
			uint i = 0;
			// Count is read once, so the copy covers the elements present when it starts; an empty
			// array adds nothing.
			uint c = this.Count();
			if (0 < c) {
				do {
					list.Add(this.ObjectAtIndex(i));
					++i;
				} while (i < c);
			}
		}

		/// <summary>
		/// Copies NSArray to System.Array
		/// </summary>
		/// <param name="array">System.Array</param>
		/// <param name="index">System.Int32</param>
		/// <remarks>
		/// Throws ArgumentNullException if array is null.
		/// </remarks>
		public virtual void CopyTo(Array array, int index)
		{
			if (array == null)
				throw new ArgumentNullException();
			uint i = 0;
			uint c = this.Count();
			// index is the slot in the target array; it advances with i, so elements land at
			// index, index+1, and so on, in order.
			if (0 < c) {
				do {
					array.SetValue(this.ObjectAtIndex(i), index);
					++index;
					++i;
				} while (i < c);
			}
		}

		/// <summary>
		/// True if this instance is synchronized.
		/// </summary>
		/// <remarks>
		/// This implementation returns false.
		/// </remarks>
		public virtual bool IsSynchronized {
			get { return false; }
		}
		
		/// <summary>
		/// Returns an object which can be used for synchronization purposes.
		/// </summary>
		/// <remarks>
		/// This implementation returns the current NSArray instance.
		/// </remarks>
		public virtual object SyncRoot {
			get { return this; }
		}
		
		int ICollection.Count {
			get {
					return (int)this.Count();
			}
		}
		
		#region IEnumerable implementation
		/// <summary>
		/// Starts one place before the first element, so the first MoveNext lands on index 0. Count
		/// is read again on every call, so a change to the array shows up during enumeration.
		/// </summary>
		internal class NSArrayEnumerator :
			System.Collections.IEnumerator
		{
			public NSArray nsarray;
			public int index;
			public NSArrayEnumerator(NSArray c)
			{
				this.nsarray = c;
				this.index = -1;
			}

			public virtual object Current
			{
				get {
						var i = this.index;
						// Current read before the first MoveNext, or after Reset, has no element
						// to return.
						if (i < 0)
                                                    throw new InvalidOperationException();

                                                if(i >= (int)nsarray.Count())
                                                  throw new IndexOutOfRangeException();

                                                return nsarray.ObjectAtIndex((uint)i);
					
				}
			}

			public virtual bool MoveNext()
			{
				this.index = this.index + 1;
				// True while the new index is inside the array; for two elements, calls give true,
				// true, then false.
				return Convert.ToBoolean((this.index < (int)nsarray.Count()) ? 1 : 0);
			}

			public virtual void Reset()
			{
				this.index = -1;
			}

		}
		#endregion


		internal virtual IEnumerator _ICollection_GetEnumerator()
		{
			return new NSArrayEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this._ICollection_GetEnumerator();
		}

		private static Class _pclass = null;

		/// <summary>
		/// The list every read and write of this array and of NSMutableArray goes through; it holds
		/// references to the elements.
		/// </summary>
		internal SCG.List<id> objects = new SCG.List<id> ();

		public static id cls_ArrayWithObject (id anObject)
		{
			var a = new NSArray ();
			a.objects.Add (anObject);
			return a;
		}

		public NSArray InitWithArray (NSArray anArray)
		{
			// The elements are shared with anArray, and the two lists stay separate afterwards.
			objects.AddRange (anArray.objects);
			return this;
		}

		public uint Count ()
		{
			return (uint)objects.Count;
		}

		public id ObjectAtIndex (uint index)
		{
			return objects [(int)index];
		}

		public bool ContainsObject (id anObject)
		{
			// FindIndex returns -1 when nothing matches, and the cast in IndexOfObject turns that
			// into uint.MaxValue.
			return IndexOfObject (anObject) != uint.MaxValue;
		}

		/// <summary>The lowest index whose object is equal to anObject; NSNotFound (uint.MaxValue, -1 as int) when none is.</summary>
		public uint IndexOfObject (id anObject)
		{
			return (uint)objects.FindIndex (o => Equal (o, anObject));
		}

		public uint IndexOfObjectIdenticalTo (id anObject)
		{
			// Compares references only, so an equal but distinct object is not found; a miss also
			// gives uint.MaxValue.
			return (uint)objects.FindIndex (o => ReferenceEquals (o, anObject));
		}

		public bool IsEqualToArray (NSArray otherArray)
		{
			// A null or a shorter or longer array is unequal before any element is compared.
			if (otherArray == null || otherArray.objects.Count != objects.Count)
				return false;
			for (int i = 0; i < objects.Count; i++)
				if (!Equal (objects [i], otherArray.objects [i]))
					return false;
			return true;
		}

		public override bool IsEqual (id anObject)
		{
			return IsEqualToArray (anObject as NSArray);
		}

		public override uint Hash ()
		{
			// Equal arrays always have the same count, so they always hash alike; arrays that
			// merely share a length also collide.
			return Count ();
		}
	}
}
