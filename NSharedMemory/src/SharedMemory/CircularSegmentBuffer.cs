/*
 * Runs a byte ring buffer inside a shared memory segment, so that two processes can pass data
 * through it. The first two register-sized words of the region hold the read position (start) and
 * the write position (end), and the data window follows them. Write fills from end and signals the
 * read event; Read drains from start and signals the write event. Each side blocks on the other's
 * event when the buffer is full or empty. The segment's creator creates both named events and the
 * other side opens them, so the creator must construct its buffer first.
 */
using System;

namespace NSharedMemory.SharedMemory {
	public sealed class CircularSegmentBuffer : Utils.CircularBuffer {
		Segment.Window data;
		Segment.AtomicAddress start,end;
		GlobalEvent waitRead,waitWrite;

		/// <summary>
		/// offset and size are in bytes within the segment and must be multiples of RegisterSize;
		/// size includes the two position words, so the ring holds size-2*RegisterSize bytes.
		/// </summary>
		public CircularSegmentBuffer(Segment seg,int offset,int size) {
			if(offset%SharedMemory.Segment.RegisterSize !=0 || size%SharedMemory.Segment.RegisterSize!=0) {
				throw new ArgumentException("Offset and size should be a multiple of RegisterSize");
			}
			int rs = SharedMemory.Segment.RegisterSize;
			data = seg.GetWindow(offset+2*rs,size-2*rs);
			// Register index offset/rs is the first of the two words at the start of this region.
			start = seg.Address[offset/rs];
			end = seg.Address[offset/rs +1];

			if(seg.Creator) {
				waitRead = new GlobalEvent(seg.Name+"-"+offset+"-read",false,true);
				waitWrite = new GlobalEvent(seg.Name+"-"+offset+"-write",false,true);
			}
			else {
				waitRead = new GlobalEvent(seg.Name+"-"+offset+"-read");
				waitWrite = new GlobalEvent(seg.Name+"-"+offset+"-write");
			}
		}
		public override void Write(byte []buf,int offset,int count) {
			if(offset<0 || offset+count>buf.Length) throw new ArgumentOutOfRangeException();
			for(;count>0;) {
				// f is the last index that may be written; one slot always stays empty so that
				// start==end means empty. For example, with length 8 and start=end=0, f becomes 7
				// and at most 7 bytes fit.
				int e = end.Value,f = start.Value-1;
				if(f<e) f += data.Length;
				int l = count;
				if(l>f-e) l = f-e;
				// Buffer is full
				if(l==0) {
					if(Disposed) return;
					// The auto-reset write event is set by Read after it consumes bytes.
					waitWrite.WaitOne();
				}
				else {
					int m = l;
					// Splits the copy at the wrap point. For example, with length 8, e=6 and l=5,
					// it writes 2 bytes at 6, wraps e to 0, then writes 3 more, ending at e=3.
					if(m>data.Length-e) m = data.Length-e;
					int t = l-m;
					data.SetData(e,buf,offset,m);
					e += m;
					if(e==data.Length) e = 0;
					if(t>0) {
						data.SetData(e,buf,offset+m,t);
						e += t;
					}
					offset += l;
					count -= l;
					// end is published only after the bytes are copied, because Read reads only up
					// to end.
					end.Set(e);
					if(!Disposed)
						waitRead.Set();
				}
			}
		}
		public override int Read(byte []buf,int offset,int count) {
			if(count<1) return 0;
			if(offset<0 || offset+count>buf.Length) throw new ArgumentOutOfRangeException();
			int s,e,l;
			for(;;) {
				s = start.Value;
				e = end.Value;
				if(e<s) e+=data.Length;
				l = count;
				if(l>e-s) l = e-s;
				// Buffer is empty
				if(l!=0) break;
				// -1 means nothing is left and the buffer is disposed.
				if(Disposed) return -1;
				waitRead.WaitOne();
			}
			int m = l;
			if(m>data.Length-s) m = data.Length-s;
			int t = l-m;
			data.GetData(s,buf,offset,m);
			s += m;
			if(s==data.Length) s = 0;
			if(t>0) {
				data.GetData(s,buf,offset+m,t);
				s += t;
			}
			start.Set(s);
			if(!Disposed)
				waitWrite.Set();
			return l;
		}

		/// <summary>
		/// The no of bytes available for reading
		/// </summary>
		public override int Available {
			get {
				int s = start.Value,e = end.Value;
				if(e<s) e+=data.Length;
				return e-s;
			}
		}
		public override bool Disposed {
			get {
				return waitWrite.Disposed;
			}
		}

		/// <summary>
		/// Release the underlying event handles.
		/// All subsequent calls will fail quietly
		/// </summary>
		public override void  Dispose() {
			// Locking serializes concurrent Dispose calls in this process; both events are set
			// before closing so that a waiter here wakes up.
			lock(waitRead) {
				if(Disposed) return;
				waitWrite.Set();
				waitWrite.Close();
				waitRead.Set();
				waitRead.Close();
			}
		}
	}
}
