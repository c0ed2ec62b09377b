#if !NotCode
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace NScribe
{
/// <summary>
/// A dynamically resized array of TEXTMETRICW structures. This class
/// encapsulates automatic resizing and release of the native memory.
/// </summary>
public class TextMetricArray : IDisposable
{
	[DllImport("msvcr71.dll", CallingConvention=CallingConvention.Cdecl)]
	private static unsafe extern void* realloc (void* block, uint size);

	[DllImport("msvcr71.dll", CallingConvention=CallingConvention.Cdecl)]
	private static unsafe extern void  free (void* block);

	[DllImport("msvcr71.dll", CallingConvention=CallingConvention.Cdecl)]
	private static unsafe extern void* calloc (uint num, uint size);

	private int granularity;
	private int capacity;
	private int length;
	private unsafe tagTEXTMETRICW* ptr;

	///	<summary> Gets or sets the total number of elements this
	/// TextMetricArray can contain before having to be resized.
	/// </summary>
	public unsafe int Capacity
	{
		get { return capacity; }
		set
		{
			if(value < 0) throw new ArgumentOutOfRangeException();

			uint size = (uint) (value * sizeof(tagTEXTMETRICW));
			tagTEXTMETRICW* tmp = (tagTEXTMETRICW*) realloc (ptr, size);
			if(tmp == null) throw new OutOfMemoryException();

			int oldCapacity = capacity;
			if (oldCapacity > 0)
				GC.RemoveMemoryPressure ((long) (uint) (oldCapacity * sizeof(tagTEXTMETRICW)));
			if (value > 0)
				GC.AddMemoryPressure ((long) size);

			capacity = value;
			ptr = tmp;
			if(length > value) length = value;
		}
	}

	/// <summary> Gets or sets the number of elements that are actually
	/// contained in this TextMetricArray.
	/// </summary>
	public unsafe int Length
	{
		get { return length; }
		set
		{
			if (ptr == null) throw new ObjectDisposedException("internal ptr");
			if(value < 0) throw new ArgumentOutOfRangeException();
			if(value > capacity)
			{
				int gr = granularity;
				Capacity = ((value + gr - 1) / gr + 1) * gr;
			}
			length = value;
		}
	}

	/// <summary> Gets the pointer to the stored structures.
	/// </summary>
	public unsafe tagTEXTMETRICW* Ptr
	{
		get { return ptr; }
	}

	private unsafe void RunFinalizer()
	{
		tagTEXTMETRICW* p = ptr;
		if(p != null)
		{
			free(p);
			int oldCapacity = capacity;
			if (oldCapacity > 0)
				GC.RemoveMemoryPressure((long) (uint) (oldCapacity * sizeof(tagTEXTMETRICW)));
		}
		ptr = null;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing) RunFinalizer();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public TextMetricArray(int capacity)
	{
		int gr = capacity;
		if(capacity < 10) gr = 10;
		Init (capacity, gr);
	}

	private unsafe void Init(int capacity, int granularity)
	{
		if(capacity < 0) throw new ArgumentOutOfRangeException("Capacity should be >= 0.");
		if(granularity < 1) throw new ArgumentOutOfRangeException("Granularity should be >= 1.");
		void* p = calloc ((uint) capacity, (uint) sizeof(tagTEXTMETRICW));
		ptr = (tagTEXTMETRICW*) p;
		if (p == null)
			throw new OutOfMemoryException();
		if (capacity > 0)
			GC.AddMemoryPressure ((long) (uint) (capacity * sizeof(tagTEXTMETRICW)));
		length = 0;
		this.granularity = granularity;
		this.capacity = capacity;
	}
}
}
#endif
