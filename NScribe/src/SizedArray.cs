using System;

namespace NScribe
{
	/// <summary>
	/// A dynamically resized array of flexible types. This class
	/// encapsulates automatic resizing and garbage collection of the memory.
	/// </summary>
	public class SizedArray<T>
	{
		/// <summary>
		/// Backing store. Its length is the capacity, and only the first 'length' slots hold
		/// values.
		/// </summary>
		private T[] values;
		private int length;
		/// <summary>
		/// Growth step in elements, always at least 1, so the rounding divisions never divide by
		/// zero.
		/// </summary>
		private int granularity;

		///	<summary> Gets or sets the total number of elements this
		/// SizedArray can contain before having to be resized.
		/// </summary>
		public int Capacity
		{
			get { return values.Length; }
			set { SetCapacity(value, false); }
		}

		/// <summary> Gets or sets the number of elements that are actually
		/// contained in this SizedArray.
		/// </summary>
		public int Length
		{
			get {return length;}
			set { SetLength(value, false); }
		}

		/// <summary> Gets or sets the length of the array to ensure a minimum capacity.
		/// </summary>
		public int MinCapacity
		{
			set 
			{ 
				if(value > values.Length)
				{
					int gr = granularity;
					// Rounds up to a whole multiple of the granularity, e.g. value 23 with
					// granularity 10 gives 30. Existing values are not kept and Length drops to
					// zero.
					SetCapacity((value + gr - 1) / gr * gr, false);
				}
			}
		}

		/// <summary> Gets the stored values as a standard object array.
		/// </summary>
		public T[] Values { get {return values;} }

		/// <summary> Gets the value at a specified position in the SizedArray.
		/// </summary>
		public T this [int index]
		{
			get {return values[index];}
			set {values[index] = value;}
		}

		/// <summary> Initializes a new instance of the SizedArray class with a capacity
		/// of 10.
		/// </summary>
		public SizedArray()
		{
			Init (10, 10);
		}

		/// <summary> Initializes a new instance of the SizedArray class with the
		/// specified capacity and granularity of 10.
		/// </summary>
		/// <param name="capacity">The initial number of elements the SizedArray can contain.</param>
		public SizedArray(int capacity)
		{
			// Granularity follows the capacity but is never below 10, so a capacity of 0 still
			// grows in steps of 10.
			int gr = capacity;
			if (capacity < 10) gr = 10;
			Init (capacity, gr);
		}

		/// <summary> Initializes a new instance of the SizedArray class with
		/// the specified capacity and granularity.
		/// </summary>
		/// <param name="capacity">The initial number of elements the SizedArray can contain.</param>
		/// <param name="granularity">The granularity of array growth, in elements.</param>
		public SizedArray(int capacity, int granularity)
		{
			Init (capacity, granularity);
		}

		/// <summary> Initializes a new instance of the SizedArray class with data
		/// the specified array.
		/// </summary>
		/// <param name="values">The array to use as the source of data for the SizedArray.</param>
		public SizedArray(T[] values)
		{
			Init(values, 10);
		}
		
		/// <summary> Initializes a new instance of the SizedArray class with data
		/// the specified array and granularity.
		/// </summary>
		/// <param name="values">An array to use as the source of data for the SizedArray.</param>
		/// <param name="granularity">The granularity of array growth, in elements.</param>
		public SizedArray(T[] values, int granularity)
		{
			Init(values, granularity);
		}

		/// <summary> Sets the number of array elements, copying the old values if necessary.
		/// </summary>
		/// <param name="newlength">The new length of the array, in elements.</param>
		/// <param name="copyold"><code>true</code> to copy old values, <code>false</code> to not copy.</param>
		public void SetLength(int newlength, bool copyold)
		{
			if (newlength < 0) throw new ArgumentOutOfRangeException();
			if (newlength > values.Length)
			{
				int gr = granularity;
				// Grows one extra granularity step beyond the rounded size, e.g. newlength 23 with
				// granularity 10 gives capacity 40. That leaves room for later Adds.
				SetCapacity (((newlength + gr - 1) / gr + 1) * gr, copyold);
			}
			// A smaller length keeps the current buffer, and elements past it are left as they
			// were.
			length = newlength;
		}

		/// <summary> Sets the array capacity, copying the old values if necessary.
		/// </summary>
		/// <param name="newcapacity">The new capacity, in elements.</param>
		/// <param name="copyvalues"><code>true</code> to copy old values, <code>false</code> to not copy.</param>
		public void SetCapacity(int newcapacity, bool copyvalues)
		{
			if(newcapacity < 0) throw new ArgumentOutOfRangeException();
			int oldlen;

			T[] tmp = values;
			// A new buffer is always allocated, even when the capacity does not change.
			values = new T[newcapacity];
			if (copyvalues)
			{
				// When shrinking with copying, the length is clipped so the copy stays within the
				// new buffer.
				if(length > newcapacity) length = newcapacity;
				oldlen = length;
				if(oldlen > 0)
					System.Array.Copy(tmp, 0, values, 0, oldlen);
			}
			else length = 0;
		}

		/// <summary> Appends an element to the end of a SizedArray.
		/// </summary>
		public void Add(T t)
		{
			int size = length;
			// Copying must be on so the existing elements survive a resize.
			SetLength (size + 1, true);
			values[size] = t;
		}

		/// <summary> Copies a block of array elements from this array to the specified 
		/// destination array.
		/// </summary>
		/// <param name="pos">Source index position to copy from.</param>
		/// <param name="len">Number of elements to copy.</param>
		/// <param name="dest">Destination SizedArray.</param>
		/// <param name="posdest">Position to copy to in the destination SizedArray.</param>
		public void BlockCopy (int pos, int len, SizedArray<T> dest, int posdest)
		{
			// Array.Copy checks the bounds of both arrays rather than this.length.
			System.Array.Copy (values, pos, dest.values, posdest, len);
		}

		private void Init(int capacity, int granularity)
		{
			if (capacity < 0) throw new ArgumentOutOfRangeException("Capacity should be >= 0.");
			if (granularity < 1) throw new ArgumentOutOfRangeException("Granularity should be >= 1.");
			values = new T[capacity];
			length = 0;
			this.granularity = granularity;
		}

		private void Init(T[] values, int granularity)
		{
			// A null source is replaced by an empty 10-slot buffer with length 0. A supplied
			// array is used directly, not copied, and its length becomes the Length.
			if(values == null) { values = new T[10]; length = 0; }
			else length = values.Length;
			this.values = values;
			if(granularity < 1) throw new ArgumentOutOfRangeException("Granularity should be >= 1.");
			this.granularity = granularity;
		}
	}
}
