/*
 * Maps a named file mapping backed by the paging file into this process as shared memory. The
 * two-argument constructor creates the mapping and marks this instance as Creator; the
 * one-argument constructor opens an existing one. Both map the whole mapping and take Size from
 * VirtualQuery, so Size is the mapped region rather than the requested size. Byte access goes
 * through bounds-checked GetData/SetData; a Window limits access to an aligned sub-range, and
 * AtomicAddress applies interlocked operations to register-sized slots. After Dispose unmaps the
 * view, accesses that check for disposal throw ObjectDisposedException.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.ComponentModel;

namespace NSharedMemory.SharedMemory {
	public sealed class Segment : IDisposable {
		IntPtr nativeHandle = IntPtr.Zero;
		IntPtr nativePointer = IntPtr.Zero;
		long nativeOffset;
		int currentSize;
		string segmentName;
		bool owner;
		public static int PageSize {
			get {
				Win32Native.SYSTEM_INFO sysinfo;
				Win32Native.GetSystemInfo(out sysinfo);
				return sysinfo.dwPageSize;
			}
		}
		/// <summary>
		/// Equals the pointer size, 4 or 8 bytes; offsets of windows and atomic slots are aligned
		/// to it.
		/// </summary>
		public static int RegisterSize {
			get {
				return IntPtr.Size;
			}
		}
		/// <summary>
		/// Opens and immediately closes the mapping, only to learn whether the name is taken.
		/// </summary>
		public static bool Probe(string name) {
			IntPtr file = Win32Native.OpenFileMapping(Win32Native.FileMap.FILE_MAP_ALL_ACCESS,false,name);
			bool found = (file != IntPtr.Zero);
			if(found) Win32Native.CloseHandle(file);
			return found;
		}

		public Segment(string name,int size) {
			if((name == null) || (name == "")) throw new ArgumentNullException("You must supply a segment name");
			name = GetName(name);

			if(size <= 0)
				throw new ArgumentException("Size must be strictly positive");

			// A handle of -1 backs the mapping with the paging file rather than a disk file; the
			// high size word is 0 and size gives the low word.
			this.nativeHandle = Win32Native.CreateFileMapping((IntPtr)(0-1),IntPtr.Zero
				,Win32Native.ProtectionLevel.PAGE_READWRITE,0,
				size,name);
			if(nativeHandle == IntPtr.Zero)
				throw new SharedMemoryException("Can't create segment",new Win32Exception());

			// A length of 0 maps the whole mapping from offset 0.
			this.nativePointer = Win32Native.MapViewOfFile(this.nativeHandle,
				Win32Native.FileMap.FILE_MAP_ALL_ACCESS,0,0,0);
			if(this.nativePointer == IntPtr.Zero) {
				Win32Native.CloseHandle(this.nativeHandle);
				this.nativeHandle = IntPtr.Zero;
				throw new SharedMemoryException("Can't map segment",new Win32Exception());
			}
			// The base address is kept as a number so that offsets can be added to it.
			this.nativeOffset = this.nativePointer.ToInt64();
			this.segmentName = name;

			this.owner = true;

			Win32Native.MEMORY_BASIC_INFORMATION info;
			// The queried region size can be larger than the requested size, for example a whole
			// page for a small request, and every bounds check below uses it.
			Win32Native.VirtualQuery(nativePointer,out info);
			this.currentSize = (int)info.RegionSize;
		}

		public Segment(string name) {
			if((name == null) || (name == "")) throw new ArgumentException("You must supply a segment name");
			name = GetName(name);

			this.nativeHandle = Win32Native.OpenFileMapping(Win32Native.FileMap.FILE_MAP_ALL_ACCESS, false, name);
			if(this.nativeHandle == IntPtr.Zero)
				throw new SharedMemoryException("Can't open segment",new Win32Exception());

			this.nativePointer = Win32Native.MapViewOfFile(this.nativeHandle,
				Win32Native.FileMap.FILE_MAP_ALL_ACCESS,0,0,0);
			if(this.nativePointer == IntPtr.Zero) {
				Win32Native.CloseHandle(this.nativeHandle);
				this.nativeHandle = IntPtr.Zero;
				throw new SharedMemoryException("Can't map segment",new Win32Exception());
			}
			this.nativeOffset = this.nativePointer.ToInt64();
			this.segmentName = name;

			Win32Native.MEMORY_BASIC_INFORMATION info;
			Win32Native.VirtualQuery(nativePointer,out info);
			this.currentSize = (int)info.RegionSize;
		}
		/// <summary>
		/// Rejects backslash and colon; other names are returned unchanged.
		/// </summary>
		private string GetName(string s) {
			if(s.IndexOf('\\') > -1
				|| s.IndexOf(':') > -1){
				throw new ArgumentException(string.Format("{0} forbidden","'\\' & ':'"));
			}
			return s;
		}
		public string Name {
			get {
				return this.segmentName;
			}
		}
		public int Size {
			get {
				return this.currentSize;
			}
		}
		internal IntPtr Pointer {
			get {
				return nativePointer;
			}
		}
		/// <summary>
		/// The finalizer runs the same Dispose, which unmaps the view only while nativePointer is
		/// still set.
		/// </summary>
		~Segment() {
			Dispose();
		}
		public void Dispose() {
			GC.SuppressFinalize(this);
			if(nativePointer!=IntPtr.Zero) {
				Win32Native.UnmapViewOfFile(nativePointer);
				Win32Native.CloseHandle(nativeHandle);
				nativePointer = IntPtr.Zero;
			}
		}
		public bool Disposed {
			get {
				return nativePointer==IntPtr.Zero;
			}
		}
		string myName;
		public override string ToString() {
			if(myName==null) {
				myName = string.Format("{0}({1})",GetType(),Name);
			}
			return myName;
		}
		public bool Creator {
			get {
				return owner;
			}
		}
#region CheckDisposed
		private void CheckDisposed() {
			if(nativePointer==IntPtr.Zero) throw new ObjectDisposedException(ToString());
		}
#endregion
		public void GetData(int offset,byte[] data) {
			GetData(offset,data,0,data.Length);
		}
		/// <summary>
		/// Checks that offset+len fits in the region before copying from base+offset. For example,
		/// with Size 4096, offset 4090 and len 8, the end is 4098, so it throws.
		/// </summary>
		public void GetData(int offset,byte[] data,int pos,int len) {
			CheckDisposed();
			if(currentSize < len+offset)
				throw new ArgumentException("The data to be stored is too large for the segment");
			if(offset<0)
				throw new ArgumentOutOfRangeException();
			Marshal.Copy(new System.IntPtr(nativeOffset+offset),data,pos,len);
		}
		public void SetData(int offset,byte[] data) {
			SetData(offset,data,0,data.Length);
		}
		public void SetData(int offset,byte[] data,int pos,int len) {
			CheckDisposed();
			if(currentSize < len+offset)
				throw new ArgumentException("The data to be stored is too large for the segment");
			if(offset<0)
				throw new ArgumentOutOfRangeException();
			Marshal.Copy(data,pos,new System.IntPtr(nativeOffset+offset),len);
		}
		public Window GetWindow(int offset,int size) {
			return new Window(this,offset,size);
		}
		/// <summary>
		/// A fixed sub-range of the segment. Offsets passed to it are relative to its start and are
		/// checked against its own size before being passed to the segment's checks.
		/// </summary>
		public sealed class Window {
			Segment segment;
			int start,size;

			internal Window(Segment segment,int start,int size) {
				this.segment = segment;
				this.start = start;
				this.size = size;
				// The range must lie inside the segment, and both start and size must be
				// register-aligned.
				if(start<0 || size<0 || size+start>segment.Size) {
					throw new ArgumentException();
				}
				// PORTABILITY
				if(size%SharedMemory.Segment.RegisterSize !=0 || start%SharedMemory.Segment.RegisterSize!=0) {
					throw new ArgumentException("Offset and size should be a multiple of RegisterSize");
				}
			}
			public Segment Segment {
				get {
					return segment;
				}
			}
			public int Length {
				get {
					return size;
				}
			}
			public void GetData(int offset,byte[] data) {
				GetData(offset,data,0,data.Length);
			}
			public void GetData(int offset,byte[] data,int pos,int len) {
				if(size < len+offset)
					throw new ArgumentException("The data to be stored is too large for the segment");
				if(offset<0)
					throw new ArgumentOutOfRangeException();
				segment.GetData(start+offset,data,pos,len);
			}
			public void SetData(int offset,byte[] data) {
				SetData(offset,data,0,data.Length);
			}
			public void SetData(int offset,byte[] data,int pos,int len) {
				if(size < len+offset)
					throw new ArgumentException("The data to be stored is too large for the segment");
				if(offset<0)
					throw new ArgumentOutOfRangeException();
				segment.SetData(start+offset,data,pos,len);
			}
		}
		/// <summary>
		/// Each access returns a new lightweight indexer over this segment.
		/// </summary>
		public AddressIndex Address {
			get {
				return new AddressIndex(this);
			}
		}
		public struct AddressIndex {
			internal Segment parent;
			internal AddressIndex(Segment s) {
				this.parent = s;
			}
			/// <summary>
			/// Gets an AtomicAddress on the segment
			/// </summary>
			/// <param name="index">the index in the address index (RegisterSize bytes each)</param>
			public AtomicAddress this[int index] {
				get {
					return new AtomicAddress(parent,index);
				}
			}
		}
		/// <summary>
		/// An interlocked integer located on the shared memory segment
		/// </summary>
		public struct AtomicAddress {
			internal Segment parent;
			internal IntPtr ptr;
			/// <summary>
			/// index counts register-sized slots, so the address is base+index*IntPtr.Size; for
			/// example, index 1 with 8-byte registers is base+8.
			/// </summary>
			internal AtomicAddress(Segment s,int index) {
				parent = s;
				ptr = new System.IntPtr(parent.nativeOffset+index*IntPtr.Size);
				if(index<0 || index > parent.currentSize-4)
					throw new ArgumentOutOfRangeException();
			}
			/// <summary>
			/// A default-constructed AtomicAddress has a zero pointer and is rejected here, before
			/// the disposal check.
			/// </summary>
			private void Check() {
				if(ptr==IntPtr.Zero)
					throw new InvalidOperationException("uninitialized");
				parent.CheckDisposed();
			}
			public int Value {
				get {
					Check();
					// Reads 4 bytes, the same width the interlocked calls below act on.
					return Marshal.ReadInt32(ptr);
				}
			}
			/// <summary>
			/// Stores newval only if the slot currently equals condition, and returns the value
			/// found there.
			/// </summary>
			public int Set(int newval,int condition) {
				Check();
				return Win32Native.InterlockedCompareExchange(ptr,newval,condition);
			}
			/// <summary>
			/// Returns the value held before the exchange.
			/// </summary>
			public int Set(int newval) {
				Check();
				return Win32Native.InterlockedExchange(ptr,newval);
			}
			public int Decrement() {
				Check();
				return Win32Native.InterlockedDecrement(ptr);
			}
			public int Increment() {
				Check();
				return Win32Native.InterlockedIncrement(ptr);
			}
			/// <summary>
			/// Returns the value held before the addition.
			/// </summary>
			public int Add(int val) {
				Check();
				return Win32Native.InterlockedExchangeAdd(ptr,val);
			}
		}
	}
}
