#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using System;
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;

	/// <summary>
	/// An idiomatically better wrapper for NSData. 
	/// Create an instance with a byte[].
	/// </summary>
	public partial class NSData : NSObject, INSCopying, INSMutableCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSData (oid);
		}
		
		/// <summary>
		/// The class is looked up by name once and cached. The creator is attached so native NSData
		/// handles become NSData wrappers.
		/// </summary>
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSData._pclass == null)) {
					NSData._pclass =  GNUstep.Foundation.Class.GetClass ("NSData");
					(NSData._pclass).idCreator = new IdCreator (NSData.NCreateInstance);
				}
				return NSData._pclass;
			}
		}
		
		public override  Class Class () {
			return NSData.ObjectiveCClass;
		}

		/// <summary>
		/// Creates an instance of NSData from the passed byte[].
		/// </summary>
		/// <param name="buffer">The byte[] site.</param>
		public NSData(byte[] buffer) {
			// If InitWithBytesLength throws, inited stays false and the finally block disposes the
			// half-built object instead of leaving it alive. A null buffer fails already at
			// buffer.Length.
			bool inited = false;
			try {
				InitWithBytesLength(buffer, (uint)buffer.Length);
				inited = true;
			} finally {
				if (!inited)
					base.Dispose(true);
			}
		}
		
		internal unsafe  NSData(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSData() {
		}
		
		/// <summary>
		/// Returns the entire buffer as a byte[].
		/// </summary>
		/// <returns>The gotten bytes.</returns>
		public  byte[] GetBytes () {
			byte[] ret;
			// The result array is sized to the full native length. For example, a length of 5
			// gives a 5-byte array and the range {0, 5}.
			uint capacity = this.Length ();
			ret = new byte[((int)(capacity))];
			GNUstep.Foundation.NSRange byteRange;
			byteRange.location = 0u;
			byteRange.length = capacity;
			GetBytesRange (ret, byteRange);
			return ret;
		}
		
		/// <summary>
		/// Copies a piece of the data into the buffer.
		/// </summary>
		/// <param name="buffer">
		/// The buffer.
		/// </param>
		/// <param name="pos">Position.</param>
		/// <param name="len">The len.</param>
		public  void GetBytes (byte[] buffer, int pos, int len) {
			// Four rules must all hold: pos and len are not negative, pos+len is within the data
			// length, and len fits in buffer. For example, on 5 bytes, pos 2 with len 3 passes and
			// pos 3 with len 3 throws.
			if ((((pos + len) 
						<= ((int)(this.Length ()))) 
						&& ((len 
							<= buffer.Length) 
						&& ((pos >=0) 
						&& (len >= 0))))) {
				GNUstep.Foundation.NSRange byteRange;
				byteRange.location = ((uint)(pos));
				byteRange.length = ((uint)(len));
				GetBytesRange (buffer, byteRange);
			}
			else {
				throw new System.ArgumentOutOfRangeException();
			}
		}
		
		/// <summary>
		/// Gets a range of the NSData.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="range">The range.</param>
		public  void GetBytes (byte[] buffer, GNUstep.Foundation.NSRange range) {
			uint len = range.length;
			// The range must end within the data and its length must fit in buffer. Otherwise
			// ArgumentOutOfRangeException is thrown before any copy.
			if ((((range.location 
						+ len) 
						<= this.Length ()) 
						&& (len 
							<= buffer.Length))) {
				GetBytesRange (buffer, range);
			}
			else {
				throw new System.ArgumentOutOfRangeException();
			}
		}
		
		private static Class _pclass = null;

		internal byte[] bytes = new byte [0];

		public NSData InitWithBytesLength (byte[] buffer, uint length)
		{
			bytes = new byte [length];
			Array.Copy (buffer, bytes, length);
			return this;
		}

		public uint Length ()
		{
			return (uint)bytes.Length;
		}

		/// <summary>Copies the bytes of range to the start of buffer.</summary>
		public void GetBytesRange (byte[] buffer, NSRange range)
		{
			Array.Copy (bytes, range.location, buffer, 0, range.length);
		}
	}
}
#pragma warning restore 1591
