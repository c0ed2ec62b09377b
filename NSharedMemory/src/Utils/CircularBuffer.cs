using System;

namespace NSharedMemory.Utils {
	/// <summary>
	/// A wrapper around objects that operate following a "circular buffer" policy.
	/// </summary>
	public abstract class CircularBuffer : IDisposable {
		/// <summary>
		/// Blocking write
		/// </summary>
		public abstract void Write(byte []buf,int offset,int count);
		/// <summary>
		/// Blocking read
		/// </summary>
		public abstract int Read(byte []buf,int offset,int count);
		/// <summary>
		/// Allocates a one-byte array on every call.
		/// </summary>
		public virtual void WriteByte(byte b) {
			Write(new byte[]{b},0,1);
		}
		public virtual int ReadByte() {
			byte []buf = new byte[1];
			// A negative result from Read is passed through unchanged; otherwise a byte from 0 to
			// 255 is returned.
			int b = Read(buf,0,1);
			if(b<0) return b;
			else return buf[0];
		}
		public abstract int Available {
			get;
		}
		public abstract bool Disposed {
			get;
		}
		public abstract void Dispose();
	}
}
